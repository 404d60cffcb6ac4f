/*
 * Times nested sections with one static stack of start times shared by every caller. Start pushes
 * the current time, and Stop pops the latest one and computes the elapsed milliseconds, so calls
 * must pair in last-in, first-out order.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime
{
    public class TimerHelper
    {
        public static void Start(string msg = "", bool logStart = true)
        {
            var beginTime = DateTime.Now;
            m_timeStack.Push(beginTime);
        }

        public static void Stop(string msg = "", bool isLargeThanFixedTime = false, double fixedTime = 300)
        {
            // A Stop without a matching Start returns without popping.
            if (m_timeStack.Count == 0)
            {
                return;
            }
            var beginTime = m_timeStack.Pop();
            var curTime = DateTime.Now;
            var dTime = curTime - beginTime;
            var ms = dTime.TotalMilliseconds;
            if (isLargeThanFixedTime)
            {
                // With the flag set, durations under fixedTime (300 ms by default) end here.
                if (ms < fixedTime)
                {
                    return;
                }
            }
        }
        
        protected static Stack<DateTime> m_timeStack = new Stack<DateTime>();
    }
}
