using System;
using System.Collections.Generic;

namespace Corgi.GameLogic
{
    /// <summary>
    /// 상품 구매 내역 관리
    /// </summary>
    public class PurchaseHistoryManager : Singleton<PurchaseHistoryManager>
    {
        // 현재 세션중 구매 내역
        private List<PurchaseHistory> _purchaseHistoryList = new List<PurchaseHistory>();
        // 상점이 오픈된 상태에서 구매 결과를 받지 못한 경우를 대비하여 구매 목록을 갖는다
        private List<int> _purchaseInCurrentSession = new List<int>();

        /// <summary>
        /// 특정 기간내 상품 구매 내역을 조회하여 구매 횟구를 반환한다
        /// </summary>
        public int GetPurchaseCount(int productCode, DateTime startTime, DateTime endTime)
        {
            // Count is the qualifying server records plus every purchase recorded in this session.
            int purchaseCount = 0;
            foreach (PurchaseHistory history in _purchaseHistoryList)
            {
                if (history != null)
                {
                    // 상품 코드 에러
                    if (String.IsNullOrEmpty(history.TransactionId))
                    {
                        continue;
                    }

                    // Only records whose Process is exactly "processed" count.
                    if (history.Process != "processed")
                    {
                        continue;
                    }

                    // ct가 비정상인 구매 기록은 무시, 다음 로직으로 이어지지 않게 체크
                    DateTime historyDate;
                    // A ct that cannot be parsed skips only that record; the rest of the count
                    // goes on.
                    try
                    {
                        historyDate = Convert.ToDateTime(history.ct);
                    }
                    catch
                    {
                        continue;
                    }

                    // ResetTime이 설정되어 있는 경우에만 시간 체크
                    System.DateTime nowTime = CorgiTime.ConvertToDatetime(CorgiTime.GetUtcNowMillisOffset());

                    // Records whose ResetTime has already passed are dropped. A ResetTime of
                    // DateTime.MinValue means no reset, so those records stay. The current time is
                    // read again for each record.
                    if (DateTime.Compare(nowTime, history.ResetTime) > 0 && history.ResetTime != DateTime.MinValue)
                    {
                        continue;
                    }

                    if (history.ProductCode == productCode && IsValidTime(historyDate, startTime, endTime))
                    {
                        purchaseCount++;
                    }
                }
            }

            // Session purchases ignore the time window. Each entry adds one, so the same product
            // bought twice adds two.
            foreach (int inSession in _purchaseInCurrentSession)
            {
                if (productCode == inSession)
                {
                    purchaseCount++;
                }
            }

            return purchaseCount;
        }

        /// <summary>
        /// 구매한 상품을 현재 구매 목록 리스트에 추가
        /// </summary>
        public void AddNewPurchaseHistory(int productCode)
        {
            _purchaseInCurrentSession.Add(productCode);
        }

        /// <summary>
        /// 상품의 구매 날짜가, 현재 검사하려는 시작/끝 시간 사이에 존재하는 지 체크
        /// </summary>
        public bool IsValidTime(DateTime ctTime, DateTime startDateTime, DateTime endDateTime)
        {
            // Both ends are inclusive: with a window from 10:00 to 11:00, a purchase at exactly
            // 11:00 counts.
            if (DateTime.Compare(startDateTime, ctTime) <= 0 && DateTime.Compare(endDateTime, ctTime) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 서버로 부터 데이터 로드
        /// </summary>
        public void Load(List<JSONObject> purchaseList)
        {
            // Appends without clearing, so records loaded earlier stay in the list and loading the
            // same data twice counts it twice.
            foreach (JSONObject json in purchaseList)
            {
                PurchaseHistory history = new PurchaseHistory();
                history.Load(json);
                _purchaseHistoryList.Add(history);
            }

        }
    }

}
