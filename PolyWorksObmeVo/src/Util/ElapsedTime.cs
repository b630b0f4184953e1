/*
 * Throttles changes by accepting one only when more than MinTime milliseconds have passed since
 * the last accepted change.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    internal class ElapsedTime
    {
        public int MinTime { get; set; }

        /// <summary>
        /// A null value means no change has been accepted yet, which is why this is typed object
        /// and not DateTime.
        /// </summary>
        public object PreviousChangeTime { get; private set; }

        public ElapsedTime(int minTime)
        {
            this.MinTime = minTime;
            this.PreviousChangeTime = null;
        }

        public bool AvailableChange(DateTime now)
        {
            if (this.PreviousChangeTime == null)
            {
                this.PreviousChangeTime = now;
                return true;
            }

            DateTime previousChangeTime = (DateTime)this.PreviousChangeTime;
            // The gap is measured against the current clock. With MinTime 500, calls 300 ms apart
            // return false and keep the earlier stamp, so the window counts from the last accepted
            // change.
            TimeSpan timeBetween = DateTime.Now.Subtract(previousChangeTime);
            if (timeBetween.TotalMilliseconds > this.MinTime)
            {
                this.PreviousChangeTime = now;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
