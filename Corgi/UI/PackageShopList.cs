/*
 * Fills a scroll grid with one unit per package in the given list. Packages the unit info marks as
 * unavailable are skipped, and so are permanent-limit packages with nothing left to buy. The
 * product code of each unit shown is registered with the package shop dialog. The grid is then
 * repositioned and the scroll view reset.
 */
using System;
using System.Collections.Generic;
using Corgi.UI;
using Corgi.GameLogic;
using Corgi.Spec;
using UnityEngine;

namespace Corgi.UI
{
    public class PackageShopList : MonoBehaviour
    {
        public GameObject shopItemPrefab;
        public UIScrollView scrollView = null;
        public UIGrid gridRoot = null;

        private void Awake()
        {
            // The prefab is a template kept inactive; each clone is activated explicitly after
            // NGUITools.AddChild.
            if (shopItemPrefab != null)
            {
                shopItemPrefab.SetActive(false);
            }
        }

        public void SetPackageList(List<Corgi.UI.PackageInfo> packageList)
        {
            // Old units are removed first, so a null list leaves the grid empty.
            Clear();

            if (packageList == null)
            {
                return;
            }

            for (int i = 0; i < packageList.Count; i++)
            {
                PackageShopScrollUnitInfo info = new PackageShopScrollUnitInfo(packageList[i].packageProduct, packageList[i].specShop);

                if (info != null)
                {
                    if (!info.IsAvailable)
                    {
                        continue;
                    }

                    // Example: LimitedCount 5 and PurchaseCount 2 leave 3. Only the Permanent
                    // limit type hides a package at 0, so a permanent package with LimitedCount 0
                    // is hidden too.
                    int remainCount = Math.Max(0, info.LimitedCount - info.PurchaseCount);

                    if (info.LimitType == PackageLimitType.Permanent)
                    {
                        if (remainCount == 0)
                        {
                            continue;
                        }
                    }

                    PackageShopScrollUnit unit = NGUITools.AddChild(gridRoot.gameObject, shopItemPrefab).GetComponent<PackageShopScrollUnit>();
                    unit.gameObject.SetActive(true);

                    unit.Set(info);

                    // Each product code shown is reported to the registered PackageShopDialog,
                    // which saves the collected list after all tabs are filled.
                    PackageShopDialog dlg = GamePhaseManager.Instance.GetRegisteredWidget(UIWidgetType.PackageShopDialog) as PackageShopDialog;

                    if (dlg != null)
                    {
                        dlg.AddPackageCodeList(info.ProductCode);
                    }
                }
            }

            UpdateScroll();
        }

        public void UpdateScroll()
        {
            // Marks the grid for repositioning on its next update, then resets the scroll position
            // for the new content.
            gridRoot.repositionNow = true;
            scrollView.ResetPosition();
        }

        private void Clear()
        {
            Transform child = null;

            // Always takes child 0 and never increments i, so the loop runs until the grid reports
            // no children.
            for (int i = 0; i < gridRoot.transform.childCount;)
            {
                child = gridRoot.transform.GetChild(0);

                if (child == null)
                {
                    continue;
                }

                if (child.gameObject == null)
                {
                    continue;
                }

                NGUITools.Destroy(child.gameObject);
                child = null;
            }
        }
    }
}
