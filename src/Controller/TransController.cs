using System;
using System.Collections.Generic;
using System.Threading;
using NoPass.Authentication;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Utils;

namespace NoPass.Controller
{
    /// <summary>
    /// Runs one transaction at a time: each request waits behind a device-state request, its
    /// packets go out one per send interval, received data is handed to it, and it is dropped on
    /// finish or when its one-second countdown reaches zero. Observers are called on the serial
    /// thread or on the sender thread.
    /// </summary>
    internal class TransController : ComObserver
    {
        private static TransController instance;
        public static TransController Instance()
        {
            if (instance == null)
                instance = new TransController();
            return instance;
        }

        //设备状态事务超时后的重试次数
        private const int DEVICE_STATE_RETRY = 2;
        public int mDeviceStateTransRetryCount;
        //当前事务剩余的秒数
        public int mTimerCount;

        private readonly object mLock = new object();
        private List<TransObserver> mTransObservers = new List<TransObserver>();
        private Transaction.Transaction mCurTrans;
        private Transaction.Transaction mCacheTrans;
        private int mLastTick;

        protected TransController()
        {
            Thread sender = new Thread(SendLoop);
            sender.IsBackground = true;
            sender.Start();
        }

        public void AddObserver(TransObserver o)
        {
            lock (mTransObservers)
                if (!mTransObservers.Contains(o))
                    mTransObservers.Add(o);
        }
        public void RemoveObserver(TransObserver o)
        {
            lock (mTransObservers)
                mTransObservers.Remove(o);
        }
        public List<TransObserver> GetTransObservers()
        {
            lock (mTransObservers)
                return new List<TransObserver>(mTransObservers);
        }

        /*
         * 启动事务
         */
        private void Start(Transaction.Transaction trans)
        {
            lock (mLock)
            {
                mCurTrans = trans;
                mTimerCount = trans.GetTransTimeoutInterval();
                mLastTick = Environment.TickCount;
            }
        }
        //先请求设备状态，成功后再执行缓存的事务
        private void Request(Transaction.Transaction trans)
        {
            lock (mLock)
            {
                mCacheTrans = trans;
                Start(TransFactory.Instance().MakeRequestDeviceStateTrans());
            }
        }
        public void TriggerCacheTrans()
        {
            lock (mLock)
            {
                if (mCacheTrans == null)
                    return;
                Start(mCacheTrans);
                mCacheTrans = null;
            }
        }
        public void Finish()
        {
            lock (mLock)
                mCurTrans = null;
        }
        public void Clear()
        {
            lock (mLock)
            {
                mCurTrans = null;
                mCacheTrans = null;
            }
        }

        public void RequestDeviceState() { Request(null); }
        public void RequestGatherState() { Request(TransFactory.Instance().MakeRequestGatherStateTrans()); }
        public void RequestGatherFp() { Request(TransFactory.Instance().MakeGatherFpTrans()); }
        public void RequestAuthFp() { Request(TransFactory.Instance().MakeAuthFpTrans()); }
        public void WritePass(string accountname, string url, string username, string password) { Request(TransFactory.Instance().MakeWritePassTrans(accountname, url, username, password)); }
        public void WriteUn(string accountname, string url, string username, string nickname) { Request(TransFactory.Instance().MakeWriteUnTrans(accountname, url, username, nickname)); }
        public void ReadPass(byte index, byte isAuth) { Request(TransFactory.Instance().MakeReadPassTrans(index, isAuth)); }
        public void ReadPass(string url, string username) { Request(TransFactory.Instance().MakeReadPassTrans(url, username)); }
        public void WatchPass(string url, string username) { Request(TransFactory.Instance().MakeWatchPassTrans(url, username)); }
        public void ModifyPass(byte index, string url, string username, string password) { Request(TransFactory.Instance().MakeModifyPassTransaction(index, url, username, password)); }
        public void DeletePass(string accountname, string url, string username) { Request(TransFactory.Instance().MakeDeletePassTransaction(accountname, url, username)); }
        public void DeletePass(byte type, byte index) { Request(TransFactory.Instance().MakeDeletePassTransaction(type, index)); }
        public void DumpTriad() { Request(TransFactory.Instance().MakeDumpTriadTransaction()); }
        public void SynDeviceInfo() { Request(TransFactory.Instance().MakeSynDeviceInfoTransaction()); }
        public void ResetDevice() { Request(TransFactory.Instance().MakeResetDeviceTransaction()); }
        public void ModifyNickName(string nickname) { Request(TransFactory.Instance().MakeModifyNickNameTransaction(nickname)); }
        public void SetFPModuleName(byte index, string name) { Request(TransFactory.Instance().MakeSetFPModuleNameTransaction(index, name)); }
        public void DeleteFP(byte index) { Request(TransFactory.Instance().MakeDeleteFPTransaction(index)); }
        public int RecoverFile(byte fileId) { return RequestImage(TransFactory.Instance().MakeRecoverFileTransaction(fileId)); }
        public int UpdateSoftWareTransaction(DeviceSoftware dev) { return RequestImage(TransFactory.Instance().MakeUpgradeDevSoftTrans(dev)); }

        //返回镜像包的个数，用作进度条的最大值
        private int RequestImage(Transaction.Transaction trans)
        {
            if (trans == null)
                return 0;
            int count = trans.GetPackCount(22) - 1;
            Request(trans);
            return count;
        }

        /*
         * 按事务的发送间隔逐包发送，并每秒递减超时计数
         */
        private void SendLoop()
        {
            while (true)
            {
                int interval = 10;
                lock (mLock)
                {
                    Transaction.Transaction t = mCurTrans;
                    if (t != null)
                    {
                        interval = t.GetPackSendInterval();
                        if (t.GetTransState() == Util.TransState.SendingGroup && t.HasPackToSend())
                        {
                            Transaction.TransPacket p = t.GetToSendPacket();
                            ComController.Instance().SendData(ComPacketFactory.Instance().MakeToSendPack(p.getPack()));
                            if (p.getTag() == 22)
                                t.InrementProgress();
                        }
                        if (Environment.TickCount - mLastTick >= 1000)
                        {
                            mLastTick += 1000;
                            if (--mTimerCount <= 0)
                                OnTimeout(t);
                        }
                    }
                }
                Thread.Sleep(interval);
            }
        }

        private void OnTimeout(Transaction.Transaction t)
        {
            Logger.WriteLine("trans timeout:{0}", t.GetTransType());
            if (t is Transaction.DeviceStateTrans)
            {
                if (mDeviceStateTransRetryCount++ < DEVICE_STATE_RETRY)
                {
                    Start(TransFactory.Instance().MakeRequestDeviceStateRetryTrans());
                    return;
                }
                if (mCacheTrans != null)
                    t = mCacheTrans;
            }
            Clear();
            t.OnTransTimeout();
        }

        public void onComAdapt(bool success) { }
        public void onLeScan(string name, byte[] mac, byte rssi) { }
        public void onConnectStateChange(byte state) { }
        public void onNotify(byte code) { }

        public void onDataRecv(byte[] data)
        {
            if (Trade.tradeFlag)
            {
                TradeData.OnTradeDataRecv(data);
                return;
            }
            lock (mLock)
            {
                Transaction.Transaction t = mCurTrans;
                // A prelude is answered only after its whole group is out: what comes while it is
                // still sending answers the request it replaced, and would end it mid-group.
                if (t == null || (t is Transaction.DeviceStateTrans && t.GetTransState() == Util.TransState.SendingGroup))
                    return;
                t.OnComDataRecv(data);
                if (t.GetTransState() == Util.TransState.Finish && t == mCurTrans)
                    Finish();
            }
        }
    }
}
