/*
 * Callbacks through which device transactions report back. Every operation has a timeout callback,
 * and all except the device-state query also have a result callback with an int or byte status
 * code. Write, un-write, read, modify, backup dump and device-info sync also get a finish callback
 * with the decoded data. Fingerprint gathering also reports a percentage, and firmware upgrade
 * reports by file id plus a progress tick.
 */
using NoPass.Data;
using NoPass.Utils;
using System.Collections.Generic;

namespace NoPass.Observer
{
    interface TransObserver
    {
        /// <summary>
        /// Device state succeeds with the raw returned bytes rather than a status code.
        /// </summary>
        void onRequestDeviceStateTransSuccess(byte[] val);
        void onRequestDeviceStateTransTimeout();

        void onRequestGatherStateTransResult(byte code);
        void onRequestGatherStateTransTimeout();

        void onGatherFpPercent(int percent);
        void onGatherFpTransTimeout();
        void onGatherFpTransResult(int code, int index);

        void onAuthFpTransTimeout();
        void onAuthFpTransResult(int code);

        void onWritePassTransTimeout();
        void onWritePassTransResult(int code, int index);
        void onWritePassFinish(string url, string username, byte[] encryptedPass);

        void onWriteUnTransTimeout();
        void onWriteUnTransResult(int code);
        void onWriteUnFinish(string url, string username, byte[] fp2);

        void onReadPassTransTimeout();
        void onReadPassTransResult(int code);
        void onReadPassFinish(string url, string username, string password);


        void onModifyPassTransTimeout();
        void onModifyPassTransResult(int code);
        void onModifyPassFinish(string url, string username, byte[] encryptedPass);

        void onDeletePassTransTimeout();
        /// <summary>
        /// The result repeats account name, url and username so the receiver can tell which entry
        /// the code refers to.
        /// </summary>
        void onDeletePassTransResult(string accountname, string url, string username, int code);

        void onDumpTriadTransTimeout();
        void onDumpTriadTransResult(int code);
        void onDumpTriadFinish(List<Account> accounts);//备份印迹

        /// <summary>
        /// The file id tells which image the code or timeout belongs to, since upgrade and recovery
        /// both use this pair.
        /// </summary>
        void onUpgradeDevSoftTransResult(byte fileId, int code);
        void onUpgradeDevSoftTransTimeout(byte fileId);
        void onIncrementProgress();

        void onResetDeviceTransResult(int code);
        void onResetDeviceTransTimeout();

        void onModifyNickNameResult(int code);
        void onModifyNickNameTransTimeout();

        void onSynDeviceInfoResult(int code);
        void onSynDeviceInfoFinish(string deviceName, List<FPModuleName> fpModuleName);
        void onSynDeviceInfoTransTimeout();

        void onSetFPModuleNameResult(int code);
        void onSetFPModuleNameTimeout();

        void onDeleteFPTransResult(int code);
        void onDeleteFPTransTimeout();
    }
}
