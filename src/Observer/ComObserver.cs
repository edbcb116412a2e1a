/*
 * Callbacks for adapter setup, scan results, connection state, incoming bytes and notify codes.
 */
namespace NoPass.Observer
{
    interface ComObserver
    {
        void onComAdapt(bool success);
        void onLeScan(string name, byte[] mac, byte rssi);
        void onConnectStateChange(byte state);
        void onDataRecv(byte[] data);
        void onNotify(byte code);
    }
}
