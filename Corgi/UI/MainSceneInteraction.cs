/*
 * Drives the main scene's shop entry points: Set refreshes the package new badge and the monthly
 * gem item's highlight, and the click handler opens the package shop. The badge comes from
 * CheckNewPackage. It reloads saved package ids from a local JSON file into packageIdList through
 * LoadPackageFile and LoadPackageList, then looks for any offered package whose code is not in
 * that list.
 */
using UnityEngine;
using System.Collections.Generic;
using Corgi;
using Corgi.UI;
using Corgi.GameLogic;
using Corgi.Protocol;

namespace Corgi.UI
{
public class MainSceneInteraction : MonoBehaviour
{
	private const string PACKAGE_FLIE					= "package";					// 패키지 파일 이름
	private const string PACKAGE_LIST_KEY 				= "package_list_key";			// 패키지 리스트 키
	private const string PACKAGE_KEY 					= "package_key";				// 패키지 키

	[SerializeField] private GemShopItem dailyGemItem = null;

	[SerializeField] private UIButton packageShopButton = null;
	[SerializeField] private UIButton hiveNoticeButton = null;
	[SerializeField] private UIButton googlePGSButton = null;
	
	[SerializeField] private GameObject packageNewSprite =  null;
	
	
	/// <summary>
	/// Package codes read from the saved file; it is rebuilt on every load, so it reflects only the
	/// latest read.
	/// </summary>
	private List<long> packageIdList = new List<long>();

	public void Set()
	{
		if( packageNewSprite != null )
		{
			packageNewSprite.SetActive(CheckNewPackage());
		}
		
		
		
		// 매일 보석
		List<Corgi.Spec.SpecShopProductGemInfo> productInfo = CorgiLogicHelper.GetShopProductGemInfoList();
		foreach (Corgi.Spec.SpecShopProductGemInfo info in productInfo)
		{
			if (info.monthlyProduct
				&& null != dailyGemItem)
			{
				dailyGemItem.SetItem(info, true);
				bool isActiveMonthlyReward = Player.Instance.HasMonthlyReward && Player.Instance.MonthlyReward.IsActiveReward;

				ButtonTweener tweener = dailyGemItem.GetComponent<ButtonTweener>();
				if (tweener != null)
				{
					tweener.enabled = isActiveMonthlyReward;
					
					// The tween is stopped first, so it restarts from the beginning when the
					// reward is active and stays stopped otherwise.
					tweener.StopTween();
					if (isActiveMonthlyReward)
					{
						tweener.StartTween();
					}
				}
			}
		}
		
		if( null != googlePGSButton )
		{
			googlePGSButton.gameObject.SetActive(true);
		}
	}

	public void OnClickDailyGemButton()
	{
		Debug.LogWarning("OnClickDailyGemButton()");
	}
	
	public void OnClickPackageShopButton()
	{
		Debug.LogWarning("OnClickPackageShopButton()");

		// If no widget is registered for this type, or it is not a PackageShopDialog, the click
		// does nothing.
		var window = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.PackageShopDialog) as PackageShopDialog;
		if(null != window)
		{
			window.Active = true;
			window.Open();
		}
	}


	// 뉴 표시를 해야할 패키지가 있는지 확인.
	bool CheckNewPackage()
	{
		// A missing file or an empty saved list returns false, so the badge never shows before any
		// ids have been saved.
		if( LoadPackageFile() == false )
		{
			return false;
		}
		
		if( packageIdList.Count <= 0 )
		{
			return false;
		}
		
		List<PackageInfo> chkList = new List<PackageInfo>();
		
		var packages = Player.Instance.PackageProductTimeList;
		foreach (PackageProductTime product in packages)
		{
			if(product == null)
			{
				continue;
			}
			
			var specs = (Corgi.Spec.SpecShopPackageInfo)CorgiStaticData.Instance.GetData("shopPackageInfo", product.Code);
			if (specs == null)
			{
				continue;
			}
			
			//없애려는것은 skin
			if(specs.packageType == "skin")
			{
				continue;
			}
			
			//CS 체크
			int myCS = Player.Instance.MaxCS;
			// The CS window applies only when minCS is positive; then MaxCS must lie within
			// minCS..maxCS inclusive, e.g. with 100..200 a player at 250 is skipped.
			if (specs.minCS > 0)
			{
				if (myCS < specs.minCS)
				{
					continue;
				}
				
				if(myCS > specs.maxCS)
				{
					continue;
				}
			}

			PackageInfo info = new PackageInfo();
			info.packageProduct = product;
			info.specShop = specs;
			chkList.Add(info);	
		}
		
		
		List<long> list02 = new List<long>();
		
		for (int i = 0 ; i < chkList.Count ; ++i)
		{
			PackageShopScrollUnitInfo info = new PackageShopScrollUnitInfo(chkList[i].packageProduct, chkList[i].specShop);
			if(info.IsAvailable == false)
			{
				continue;
			}
			
			// Clamped at zero: LimitedCount 3 with PurchaseCount 5 gives 0, so a sold-out weekly
			// package is skipped.
			int remain = System.Math.Max(0, info.LimitedCount - info.PurchaseCount);
			if (info.LimitType == PackageLimitType.Weekly && remain == 0)
			{
				continue;
			}
			
			list02.Add(info.ProductCode);
		}
		
		bool isCheck;
		
		// Returns true at the first candidate code absent from the saved ids; e.g. saved {101,
		// 102} and candidates {101, 205} return true on 205.
		for(int i = 0 ; i < list02.Count ; ++i)
		{
			isCheck = false;
			
			for(int j = 0 ; j < packageIdList.Count ; ++j)
			{
				isCheck = false;
				
				if(list02[i] == packageIdList[j])
				{
					isCheck = true;
					break;
				}	
			}

			if(isCheck == false)
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	bool LoadPackageFile()
	{
		if (CorgiFile.CanRead(PACKAGE_FLIE) == false)
		{
			packageIdList.Clear();

			return false;
		}

		string json_string = CorgiFile.ReadStringToEndFromFile(PACKAGE_FLIE);
		JSONObject json = new JSONObject(json_string);

		// 패키지 리스트
		LoadPackageList(json);

		return true;
	}
	
	
	void LoadPackageList(JSONObject i_json)
	{
		// Cleared first so repeated loads never pile up ids; without the list key the list stays
		// empty.
		packageIdList.Clear();

		if (i_json.HasField(PACKAGE_LIST_KEY) == true)
		{
			var packages = CorgiJson.ParseArray(i_json, PACKAGE_LIST_KEY);

			foreach (var package in packages)
			{
				packageIdList.Add(CorgiJson.ParseLong(package, PACKAGE_KEY));
			}
		}
	}
}
}
