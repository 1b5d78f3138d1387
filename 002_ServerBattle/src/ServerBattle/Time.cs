/*
 * Measures elapsed wall-clock time between calls from a stored previous instant, and offers a
 * static test for whether a scheduled refresh hour has passed. Init must run before the first
 * Update, since prev otherwise starts at DateTime.MinValue and the first span is huge.
 */
using System;
using Util;

namespace ServerBattle
{
    public class Time
    {
        private DateTime prev;
        public Time()
        {

        }

        public void Init()
        {
            prev = DateTime.Now;
        }

        /// <summary>
        /// 초기화된 시간으로부터 지난 시간을 구한다.
        /// 
        /// </summary>
        /// <param name="isPassDay">날짜가 바뀌였는지를 반환한다.</param>
        /// <returns></returns>
        public TimeSpan Update(out bool isPassDay)
        {
            DateTime curr = DateTime.Now;

            // Only the day of the month is compared, so crossing midnight sets isPassDay even when
            // the gap is a few seconds.
            if (curr.Day != prev.Day)
            {
                isPassDay = true;
            }
            else
            {
                isPassDay = false;
            }
            TimeSpan update = curr - prev;
            prev = curr;
            return update;
        }

        public TimeSpan Update()
        {

            DateTime curr = DateTime.Now;

            TimeSpan update = curr - this.prev;
            this.prev = curr;

            return update;
        }


        /// <summary>
        /// Reads the elapsed milliseconds without moving prev, unlike the Update overloads.
        /// </summary>
        public double Getthis()
        {
            DateTime curr = DateTime.Now;

            return (curr - prev).TotalMilliseconds;
        }

        public static bool CheckRefresh(int[] refresh, DateTime lastRefresh)
        {

            // Any refresh before today counts. Otherwise some hour r must lie after the last
            // refresh hour and at or before now. For example, refresh {5, 12}, a last refresh at
            // 03:00 and now 06:00 give true through hour 5.
            if (lastRefresh.Date < DateTime.Today)
            {
                return true;
            }
            foreach (int r in refresh)
            {
                if (lastRefresh.Hour < r)
                {
                    if (DateTime.Now.Hour >= r)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
