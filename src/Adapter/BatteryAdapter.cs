/*
 * Smooths noisy battery readings by collecting them in a five-slot window. When the window is
 * full, a value that appears at least three times among the five becomes the accepted level. The
 * window is then cleared whether or not a value was accepted. Callers feed each reading to
 * isReasonableBattery, and after a true result they read the value with getReasonableBattery. The
 * single shared instance comes from Instance.
 */
using NoPass.Utils;

namespace NoPass.Adapter
{
    class BatteryAdapter
    {
        private static BatteryAdapter instance = null;

        /// <summary>
        /// Creates the instance lazily on the first call and returns the same object afterwards;
        /// there is no locking around the check.
        /// </summary>
        public static BatteryAdapter Instance()
        {
            if (instance == null)
            {
                instance = new BatteryAdapter();
            }
            return instance;
        }
        
        /// <summary>
        /// Window length; clearBatteryArray and the log in timesInArray address indices 0 to 4
        /// directly, so they match this value of 5.
        /// </summary>
        int BATTERY_ARRAY_LEN = 5;
        /// <summary>
        /// Last value accepted by isReasonableBattery; it stays 0 until a window first produces a
        /// majority.
        /// </summary>
        private int mReasonableBattery;
        /// <summary>
        /// Next slot to write, which is also the count of readings in the current window.
        /// </summary>
        private int mBatteryArrayIdx;
        private int[] mBatteryArray;

        protected BatteryAdapter()
        {
            this.mBatteryArray = new int[BATTERY_ARRAY_LEN];
        }

        /// <summary>
        /// Counts matches across the whole window, including the slot the value came from, so any
        /// value present scores at least 1.
        /// </summary>
        private int timesInArray(int battery, int[] array)
        {
            int times = 0;

            for(int i =0; i < BATTERY_ARRAY_LEN; i++)
            {
                if(battery == array[i])
                {
                    times++;
                }
            }
            Logger.WriteLine("battery:" + battery + ", in :" 
                    + array[0] + ", " + array[1] + ", " 
                    + array[2] + ", " + array[3] + ", " + array[4] + ", " + times + "times");
            return times;
        }

        private void clearBatteryArray()
        {
            mBatteryArray[0] =0;
            mBatteryArray[1] =0;
            mBatteryArray[2] =0;
            mBatteryArray[3] =0;
            mBatteryArray[4] =0;
            mBatteryArrayIdx = 0;
            Logger.WriteLine("clear batteryArray:"
                    + mBatteryArray[0] + ", " + mBatteryArray[1] + ", " 
                    + mBatteryArray[2] + ", " + mBatteryArray[3] + ", " + mBatteryArray[4]);
        }

        /// <summary>
        /// Calls one to four of a window always return false. For example, 80, 81, 80, 79, 80 gives
        /// 80 three times on the fifth call, so the method returns true. For 80, 81, 82, 80, 79 no
        /// value reaches three and it returns false. With five slots only one value can reach
        /// three.
        /// </summary>
        public bool isReasonableBattery(int battery)
        {
            // Post-increment makes the index reach 5 on the fifth call; every path at 5 clears it
            // back to 0, so the write never passes the array end.
            mBatteryArray[mBatteryArrayIdx++] = battery;
            Logger.WriteLine("batteryArray size:" + mBatteryArrayIdx + ", batter:" + battery);

            if( mBatteryArrayIdx == BATTERY_ARRAY_LEN)
            {
                for(int i=0; i < BATTERY_ARRAY_LEN; i++)
                {
                    if(timesInArray(mBatteryArray[i], mBatteryArray) >= 3)
                    {
                        mReasonableBattery = mBatteryArray[i];
                        clearBatteryArray();
                        return true;
                    }
                }
                // No majority: the window is dropped and mReasonableBattery keeps its earlier
                // value.
                clearBatteryArray();
            }       
            return false;
        }

        /// <summary>
        /// Only meaningful after isReasonableBattery has returned true; otherwise it returns the
        /// previous accepted value or 0.
        /// </summary>
        public int getReasonableBattery()
        {
            Logger.WriteLine("reasonableBattery:" + mReasonableBattery);
            return mReasonableBattery;
        }
    }
}
