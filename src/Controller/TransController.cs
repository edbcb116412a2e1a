using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Data;
using NoPass.Observer;
using NoPass.Utils;

namespace NoPass.Controller
{
    internal class TransController : ComObserver
    {
        private static TransController instance;
        public static TransController Instance()
        {
            if (instance == null)
                instance = new TransController();
            return instance;
        }
        public int mDeviceStateTransRetryCount;
        public int mTimerCount;
        public void RequestGatherState() { }
        public void AddObserver(TransObserver o) { }
        public void RemoveObserver(TransObserver o) { }
        public List<TransObserver> GetTransObservers() { return null; }
        public void ModifyPass(byte index, string url, string username, string password) { }
        public void ReadPass(byte index, byte isAuth) { }
        public void ReadPass(string url, string username) { }
        public void WritePass(string accountname, string url, string username, string password) { }
        public void WriteUn(string accountname, string url, string username, string nickname) { }
        public void DeletePass(string accountname, string url, string username) { }
        public void DeletePass(byte type, byte index) { }
        public void RequestAuthFp() { }
        public void RequestGatherFp() { }
        public void SynDeviceInfo() { }
        public void DumpTriad() { }
        public int RecoverFile(byte fileId) { return 0; }
        public void ResetDevice() { }
        public void Clear() { }
        public void ModifyNickName(string nickname) { }
        public void Finish() { }
        public void TriggerCacheTrans() { }
        public int UpdateSoftWareTransaction(NoPass.Utils.DeviceSoftware dev) { return 0; }
        public void onComAdapt(bool success) { }
        public void onLeScan(string name, byte[] mac, byte rssi) { }
        public void onConnectStateChange(byte state) { }
        public void onDataRecv(byte[] data) { }
        public void onNotify(byte code) { }
    }
}
