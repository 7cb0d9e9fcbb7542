/*
 * PackageInfo pairs a player package with its shop spec and package type. Opening
 * PackageShopDialog sets the layout for the current language, tries an in-app restore, and
 * rebuilds four tabs: skill, equip, daily and special. Player packages are sorted into those tabs
 * by type, filtered by combat-stat range and ordered by priority. Each tab's PackageShopList
 * reports back the product codes it shows, and that list is written to a JSON file. SwitchTab
 * shows one tab list at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.GameLogic;

namespace Corgi.UI
{
    public class PackageInfo
    {
        public Corgi.Spec.SpecShopPackageInfo specShop;
        public Corgi.GameLogic.PackageProductTime packageProduct;
        public string packageType;
    }

    public class PackageShopDialog : DialogBase
    {
        private const string PACKAGE_FLIE = "package";
        private const string PACKAGE_LIST_KEY = "package_list_key";
        private const string PACKAGE_KEY = "package_key";


        /// <summary>
        /// Indices 0 to 3 hold the skill, equip, daily and special lists, in that order, as used by
        /// SetPackageItems.
        /// </summary>
        public PackageShopList[] packageList = new PackageShopList[4];
        public UIScrollView[] packageScrollViewList = new UIScrollView[4];
        private List<Corgi.UI.PackageInfo> _skillPackageList = new List<PackageInfo>();
        private List<Corgi.UI.PackageInfo> _equipPackageList = new List<PackageInfo>();
        private List<Corgi.UI.PackageInfo> _dailyPackageList = new List<PackageInfo>();
        private List<Corgi.UI.PackageInfo> _specialPackageList = new List<PackageInfo>();
        /// <summary>
        /// Product codes of the units actually shown. PackageShopList fills it through
        /// AddPackageCodeList, and SavePackageFile writes it out.
        /// </summary>
        private List<int> _packageCodeList = new List<int>();

        public UIToggle[] packageType = new UIToggle[4];

        protected bool _init;
        /// <summary>
        /// Must match the tab list that is active at start, because SwitchTab hides the list at
        /// this index.
        /// </summary>
        public int curTabIndex;

        [SerializeField] GameObject subscriptionInfo;

        protected override void Awake()
        {
            CorgiWidgetType = UIWidgetType.PackageShopDialog;
            base.Awake();
        }

        public override void Open()
        {
            // The subscription layout and the restore attempt run before the package list is
            // rebuilt.
            base.Open();

            SetSubscriptionInfo();

            try
            {
                // Any exception from the restore is swallowed so that the package list is still
                // built.
                CorgiHiveHelper.Instance.InAppRestore();
            }
            catch
            {
            }
            
            SetPackageItems();
        }

        public void AddPackageCodeList(int productCode)
        {
            if (_packageCodeList != null)
            {
                _packageCodeList.Add(productCode);
            }
        }

        private void SetPackageItems()
        {
            _skillPackageList.Clear();
            _equipPackageList.Clear();
            _dailyPackageList.Clear();
            _specialPackageList.Clear();

            List<PackageProductTime> packageProduct = Player.Instance.PackageProductTimeList;

            foreach (PackageProductTime package in packageProduct)
            {
                if (package == null)
                {
                    continue;
                }

                Corgi.Spec.SpecShopPackageInfo spec = CorgiStaticData.Instance.GetData("shopPackageInfo", package.Code) as Corgi.Spec.SpecShopPackageInfo;

                if (spec != null)
                {
                    int userMaxCs = Player.Instance.MaxCS;

                    // The range check applies only when minCS is above 0; with minCS 100, maxCS
                    // 500 and MaxCS 600 the package is skipped, while a minCS of 0 or -1 shows it
                    // at any MaxCS.
                    if (spec.minCS > 0)
                    {
                        if (userMaxCs < spec.minCS || userMaxCs > spec.maxCS)
                        {
                            continue;
                        }
                    }

                    Corgi.UI.PackageInfo packageInfo = new Corgi.UI.PackageInfo();
                    packageInfo.packageProduct = package;
                    packageInfo.specShop = spec;
                    packageInfo.packageType = spec.packageType;

                    // Packages whose type is not one of the four tab names are dropped.
                    if (packageInfo.packageType == "skill")
                    {
                        _skillPackageList.Add(packageInfo);
                    }
                    else if (packageInfo.packageType == "equip")
                    {
                        _equipPackageList.Add(packageInfo);
                    }
                    else if (packageInfo.packageType == "daily")
                    {
                        _dailyPackageList.Add(packageInfo);
                    }
                    else if (packageInfo.packageType == "special")
                    {
                        _specialPackageList.Add(packageInfo);
                    }
                }
            }

            // Lower priority values come first; List.Sort is not stable, so packages with equal
            // priority may appear in any order.
            _skillPackageList.Sort(delegate (Corgi.UI.PackageInfo s1, Corgi.UI.PackageInfo s2)
            {
                return s1.specShop.priority.CompareTo(s2.specShop.priority);
            }
                                 );

            _equipPackageList.Sort(delegate (Corgi.UI.PackageInfo s1, Corgi.UI.PackageInfo s2)
            {
                return s1.specShop.priority.CompareTo(s2.specShop.priority);
            }
                                 );

            _dailyPackageList.Sort(delegate (Corgi.UI.PackageInfo s1, Corgi.UI.PackageInfo s2) 
            {
                return s1.specShop.priority.CompareTo(s2.specShop.priority);
            }
                                 );

            _specialPackageList.Sort(delegate (Corgi.UI.PackageInfo s1, Corgi.UI.PackageInfo s2) 
            {
                return s1.specShop.priority.CompareTo(s2.specShop.priority);
            }
                                 );

            // Must be cleared before the four SetPackageList calls, because those calls append to
            // it; SavePackageFile then writes exactly the codes just shown.
            _packageCodeList.Clear();

            packageList[0].SetPackageList(_skillPackageList);
            packageList[1].SetPackageList(_equipPackageList);
            packageList[2].SetPackageList(_dailyPackageList);
            packageList[3].SetPackageList(_specialPackageList);

            SavePackageFile();
        }

        public void SavePackageFile()
        {
            // Writes an object whose list key holds an array of objects, each with one product
            // code under the package key.
            JSONObject packageObj = new JSONObject();

            for (int i = 0; i < _packageCodeList.Count; i++)
            {
                JSONObject dataObj = new JSONObject();
                dataObj.AddField(PACKAGE_KEY, _packageCodeList[i]);
                packageObj.Add(dataObj);
            }

            JSONObject dataList = new JSONObject();
            dataList.AddField(PACKAGE_LIST_KEY, packageObj);

            string data = dataList.print();

            CorgiFile.WriteStringToFile(data, PACKAGE_FLIE);
        }

        public void SwitchTab(int tabIndex)
        {
            // Selecting the tab that is already current does nothing.
            if (curTabIndex == tabIndex)
            {
                return;
            }

            packageList[curTabIndex].gameObject.SetActive(false);
            curTabIndex = tabIndex;
            packageList[curTabIndex].gameObject.SetActive(true);
            SetSubscriptionInfo();
        }

        private void SetSubscriptionInfo()
        {
            if (subscriptionInfo != null)
            {
                // Runs for each non-null scroll view. The subscription panel and the clip region
                // are chosen by whether the current language is Korean, with one fixed clip region
                // for each case.
                for (int i = 0; i < packageScrollViewList.Length; i++)
                {
                    UIScrollView scrollView = packageScrollViewList[i];

                    if (scrollView != null)
                    {
                        if ((LangType)DefaultLanguage.Lang == LangType.ko)
                        {
                            subscriptionInfo.SetActive(true);

                            if (scrollView.panel != null)
                            {
                                Vector4 regionValue = new Vector4(0, 27, 640, 872);
                                scrollView.panel.baseClipRegion = regionValue;
                            }
                        }
                        else
                        {
                            subscriptionInfo.SetActive(false);

                            if (scrollView.panel != null)
                            {
                                Vector4 regionValue = new Vector4(0, -28, 640, 982);
                                scrollView.panel.baseClipRegion = regionValue;
                            }
                        }
                    }
                }
            }
        }
    }
}
