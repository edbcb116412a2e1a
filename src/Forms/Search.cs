using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NoPass.Data;
using NoPass.Observer;
using NoPass.Utils;

namespace NoPass.Forms
{
    public class Search : Form, ComObserver, TransObserver
    {
        private static Search instance;
        public static Search Instance()
        {
            if (instance == null)
                instance = new Search();
            return instance;
        }
        public ListBox deviceList;
        public int searchCount;
        public Timer timer1;
        public Control glassCover;
        public bool isGatherFP;
        public void onComAdapt(bool success) { }
        public void onLeScan(string name, byte[] mac, byte rssi) { }
        public void onConnectStateChange(byte state) { }
        public void onDataRecv(byte[] data) { }
        public void onNotify(byte code) { }
        public void onRequestDeviceStateTransSuccess(byte[] val) { }
        public void onRequestDeviceStateTransTimeout() { }
        public void onRequestGatherStateTransResult(byte code) { }
        public void onRequestGatherStateTransTimeout() { }
        public void onGatherFpPercent(int percent) { }
        public void onGatherFpTransTimeout() { }
        public void onGatherFpTransResult(int code, int index) { }
        public void onAuthFpTransTimeout() { }
        public void onAuthFpTransResult(int code) { }
        public void onWritePassTransTimeout() { }
        public void onWritePassTransResult(int code, int index) { }
        public void onWritePassFinish(string url, string username, byte[] encryptedPass) { }
        public void onWriteUnTransTimeout() { }
        public void onWriteUnTransResult(int code) { }
        public void onWriteUnFinish(string url, string username, byte[] fp2) { }
        public void onReadPassTransTimeout() { }
        public void onReadPassTransResult(int code) { }
        public void onReadPassFinish(string url, string username, string password) { }
        public void onModifyPassTransTimeout() { }
        public void onModifyPassTransResult(int code) { }
        public void onModifyPassFinish(string url, string username, byte[] encryptedPass) { }
        public void onDeletePassTransTimeout() { }
        public void onDeletePassTransResult(string accountname, string url, string username, int code) { }
        public void onDumpTriadTransTimeout() { }
        public void onDumpTriadTransResult(int code) { }
        public void onDumpTriadFinish(List<Account> accounts) { }
        public void onUpgradeDevSoftTransResult(byte fileId, int code) { }
        public void onUpgradeDevSoftTransTimeout(byte fileId) { }
        public void onIncrementProgress() { }
        public void onResetDeviceTransResult(int code) { }
        public void onResetDeviceTransTimeout() { }
        public void onModifyNickNameResult(int code) { }
        public void onModifyNickNameTransTimeout() { }
        public void onSynDeviceInfoResult(int code) { }
        public void onSynDeviceInfoFinish(string deviceName, List<NoPass.Utils.FPModuleName> fpModuleName) { }
        public void onSynDeviceInfoTransTimeout() { }
        public void onSetFPModuleNameResult(int code) { }
        public void onSetFPModuleNameTimeout() { }
        public void onDeleteFPTransResult(int code) { }
        public void onDeleteFPTransTimeout() { }
    }
}
