/*
 * Drives a serial-attached dongle as a single shared instance. It finds the dongle's port,
 * initializes it with fixed command sequences, then sends scan, connect and discovery commands and
 * turns incoming bytes into packets. AdaptCom calls InitCom and then runs AdaptComPro on a new
 * thread; that thread probes each port with IsDongleAlive and initDongle, then hooks
 * OnComDataReceived. Received bytes go first to the reboot check, then into the read cache, which
 * HandleRecvBuffer cuts into ComPackets; HandlePackets dispatches them by tag to observers and to
 * follow-up commands. The flags mIsAdapting, mIsScanning, mIsContinueScan and mIsConnected are
 * shared between calls from other classes and the serial receive path. InitCom must have run
 * before any method that reads mSerialPort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using NoPass.Factory;
using NoPass.Observer;
using NoPass.Com;
using NoPass.Utils;

namespace NoPass.Controller
{
    class ComController
    {
		private static ComController instance = null;
		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards. The
		/// protected constructor keeps other classes from making their own.
		/// </summary>
		public static ComController Instance()
		{
			if (instance == null)
			{
				instance = new ComController();
			}
			return instance;
		}

        public SerialPort mSerialPort;
        /// <summary>
        /// True while an adapt pass runs. OnComDataReceived ignores data during that time, so the
        /// probe and init replies are not cut into packets.
        /// </summary>
        private bool mIsAdapting;
        /// <summary>
        /// Set after a port passes the probe and init. Cleared by InitCom and by OnDeviceLeave for
        /// the adapted port.
        /// </summary>
        private bool mIsAdapted;

        private bool mIsConnected;
        public bool mIsScanning;

        /// <summary>
        /// When the dongle reports that a scan has ended (tag 0x25), scanning restarts while this
        /// is true. StopScan and a connect result clear it.
        /// </summary>
        public bool mIsContinueScan = true;

        private Thread mAdaptThread;

        /// <summary>
        /// Packets cut by HandleRecvBuffer wait here until HandlePackets dispatches and clears
        /// them.
        /// </summary>
        private List<ComPacket> mComPackets = new List<ComPacket>();
        private List<ComObserver> mComObserver = new List<ComObserver>();

        protected ComController()
        {
        }

        public bool IsComAdapted()
        {
            return mIsAdapted;
        }
        public bool IsDevConnected()
        {
            return mIsConnected;
        }

        /// <summary>
        /// InitCom replaces mSerialPort and the read buffers before the thread starts, so the new
        /// pass starts from empty caches.
        /// </summary>
        public void AdaptCom()
        {
            InitCom();
            mIsAdapting = true;
            mAdaptThread = new Thread(new ThreadStart(AdaptComPro));
            mAdaptThread.Start();
        }

        /// <summary>
        /// Unlike AdaptCom, keeps the current port object and its buffers. AdaptComPro closes and
        /// reopens that object for each port name it tries.
        /// </summary>
        public void ReAdaptCom()
        {
            mAdaptThread = new Thread(new ThreadStart(AdaptComPro));
            mAdaptThread.Start();
        }

        // The forms add and remove observers on the UI thread while the serial thread walks the
        // list, so each change makes a new list and a walk already under way keeps its own.
        public void AddObserver(ComObserver observer)
        {
            mComObserver = new List<ComObserver>(mComObserver) { observer };
        }
        public void RemoveObserver(ComObserver observer)
        {
            List<ComObserver> observers = new List<ComObserver>(mComObserver);
            observers.Remove(observer);
            mComObserver = observers;
        }

        /// <summary>
        /// A disconnect command always goes out first, followed by a 50 ms pause. mIsContinueScan
        /// is set before the already-scanning check, so an auto-restart stays enabled even when no
        /// new scan command is sent. mIsScanning becomes true only after a successful write on an
        /// open port; write errors are logged and not rethrown.
        /// </summary>
        public void StartScan()
        {
            Instance().Disconnect();
			Thread.Sleep(50);
            Logger.WriteLine("ComController.Instance().Disconnect()----------------------");
            Logger.WriteLine("StartScan()");
            mIsContinueScan = true;
            if (mIsScanning)
            {
                Logger.WriteLine("Already start scan, return!");
                return;
            }
            byte[] startScanPack;
            startScanPack = ComPacketFactory.Instance().MakeStartScanPack();
            try {
				if (mSerialPort.IsOpen) {
					Logger.WriteLine("StartScan pc-------->dongle:{0}", BitConverter.ToString(startScanPack));
			        mSerialPort.Write(startScanPack, 0, startScanPack.Length);
                    mIsScanning = true;
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Write Exception:{0}", ex);
			}
        }

        /// <summary>
        /// Same as StartScan but with no disconnect and no change to mIsContinueScan. HandlePackets
        /// uses it to resume after the dongle reports that a scan has ended.
        /// </summary>
        public void StartScan_continue()
        {
            Logger.WriteLine("StartScan_continue()");
            if (mIsScanning)
            {
                Logger.WriteLine("Already start scan, return!");
                return;
            }
            byte[] startScanPack;
            startScanPack = ComPacketFactory.Instance().MakeStartScanPack();
            try
            {
                if (mSerialPort.IsOpen)
                {
                    Logger.WriteLine("StartScan_continue pc-------->dongle:{0}", BitConverter.ToString(startScanPack));
                    mSerialPort.Write(startScanPack, 0, startScanPack.Length);
                    mIsScanning = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Write Exception:{0}", ex);
            }
        }

        /// <summary>
        /// mIsContinueScan is cleared before the guard, so a scan-ended report that comes later
        /// will not restart scanning. mIsScanning is cleared only when the stop command is actually
        /// written.
        /// </summary>
        public void StopScan()
        {
            Logger.WriteLine("StopScan()");
            mIsContinueScan = false;
            if (!mIsScanning)
            {
                Logger.WriteLine("not scan, return!");
                return;
            }
            byte[] stopScanPack;
            stopScanPack = ComPacketFactory.Instance().MakeStopScanPack();
            try
            {
                if (mSerialPort.IsOpen)
                {
                    Logger.WriteLine("StopScan pc-------->dongle:{0}", BitConverter.ToString(stopScanPack));
                    mSerialPort.Write(stopScanPack, 0, stopScanPack.Length);
                    mIsScanning = false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Write Exception:{0}", ex);
            }
        }

        byte[] toConnectMac;
        /// <summary>
        /// Sends nothing. It only records the target in DeviceManager and keeps a private copy of
        /// mac, so later changes to the caller's array do not affect it.
        /// </summary>
        public void Connect(byte[] mac, string name)
        {
            DeviceManager.Instance().SetConnectedDeviceMac(mac);
            DeviceManager.Instance().SetConnectedDeviceName(name);

			this.toConnectMac = new byte[mac.Length];
			for (int i = 0; i < mac.Length; ++i) {
				this.toConnectMac[i] = mac[i];
			}
        }

		/// <summary>
		/// A null mac is ignored. The scan is stopped first, which also clears mIsContinueScan, so
		/// the scan's end does not restart scanning during the connect. The result arrives as a tag
		/// 0x22 packet.
		/// </summary>
		public void ConnectImp(byte[] mac)
		{
			if (mac == null)
            {
                return;
            }
            StopScan();
            Logger.WriteLine("Connect mac:{0}", BitConverter.ToString(mac));
            byte[] connectPack;
            connectPack = ComPacketFactory.Instance().MakeConnectPack(mac);
            try
            {
				if (mSerialPort.IsOpen) {
					Logger.WriteLine("ConnectImp pc-------->dongle:{0}", BitConverter.ToString(connectPack));
			        mSerialPort.Write(connectPack, 0, connectPack.Length);
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Write Exception:{0}", ex);
			}
        }

		/// <summary>
		/// HandlePackets calls this with 0x0000 after a tag 0x22 packet whose first value byte is
		/// not 0x01.
		/// </summary>
		public void DiscoveryServ(UInt16 handle)
		{
            byte[] discoveryServPack;
            discoveryServPack = ComPacketFactory.Instance().MakeDiscoveryServPack(handle);
            try
            {
				if (mSerialPort.IsOpen) {
					Logger.WriteLine("DiscoveryServ pc-------->dongle:{0}", BitConverter.ToString(discoveryServPack));
			        mSerialPort.Write(discoveryServPack, 0, discoveryServPack.Length);
				}
            }
            catch (Exception ex)
			{
				Logger.WriteLine("Write Exception:{0}", ex);
			}
		}
		/// <summary>
		/// HandlePackets calls this with 0x0000 when a tag 0x27 packet arrives.
		/// </summary>
		public void DiscoveryChars(UInt16 handle) {
            byte[] discoveryCharsPack;
            discoveryCharsPack = ComPacketFactory.Instance().MakeDiscoveryCharsPack(handle);
            try
            {
				if (mSerialPort.IsOpen) {
					Logger.WriteLine("DiscoveryChars pc-------->dongle:{0}", BitConverter.ToString(discoveryCharsPack));
			        mSerialPort.Write(discoveryCharsPack, 0, discoveryCharsPack.Length);
				}
            }
            catch (Exception ex)
			{
				Logger.WriteLine("Write Exception:{0}", ex);
			}
		}
		
		/// <summary>
		/// Sent whatever mIsConnected holds. The state change itself is reported later by a tag
		/// 0x22 packet whose first value byte is 0x01.
		/// </summary>
		public void Disconnect()
		{
            Logger.WriteLine("Disconnect()");
            byte[] disconnetPack;
            disconnetPack = ComPacketFactory.Instance().MakeDisconnectPack();
            try
            {
				if (mSerialPort.IsOpen) {
					Logger.WriteLine("Disconnect------->pc-------->dongle:{0}", BitConverter.ToString(disconnetPack));
			        mSerialPort.Write(disconnetPack, 0, disconnetPack.Length);
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Write Exception:{0}", ex);
			}
		}

        public void OnDeviceArrive(string port)
        {
            Logger.WriteLine("OnDeviceArrive:{0}", port);
            // Starting only when neither adapted nor adapting keeps repeated arrival events from
            // starting a second adapt thread in the usual case.
            if (!mIsAdapted && !mIsAdapting)
            {
                AdaptCom();
            }
        }
        public void OnDeviceLeave(string port)
        {
            Logger.WriteLine("OnDeviceLeave:{0}", port);
            // Only the adapted port is torn down. A null port is skipped.
            if (mSerialPort != null && mSerialPort.PortName.Equals(port))
            {
                mIsConnected = false;
                mIsAdapted = false;
                try
                {
                    mSerialPort.Close();
                    mSerialPort = null;
                }
                catch (Exception ex)
                {
                    // If Close threw before the field was cleared, one more Close is tried and the
                    // reference is dropped, so later checks see no port.
                    if (mSerialPort != null)
                    {
                        mSerialPort.Close();
                        mSerialPort = null;
                    }
                    Logger.WriteLine("Close Exception:{0}", ex);
                }
            }
        }
		
        /// <summary>
        /// Writes the bytes as given, without any framing. A null or closed port is logged and the
        /// data dropped, and write errors are logged rather than rethrown.
        /// </summary>
        public void SendData(byte[] data)
        {
			if (mSerialPort == null) {
				Logger.WriteLine("m_serialPort is null!!!");
				return;
			}
            if (mSerialPort.IsOpen)
            {
                try
                {
                    Logger.WriteLine("SendData pc-------->dongle:{0}", BitConverter.ToString(data, 0, data.Length));
                    Logger.WriteLog("SendData pc-------->dongle" + BitConverter.ToString(data, 0, data.Length));
                    mSerialPort.Write(data, 0, data.Length);
                }
                catch (Exception ex)
                {
                    Logger.WriteLine("Write Exception:{0}", ex);
                }
            }
            else
            {
                Logger.WriteLine("Serial port not open!!!");
            }
        }

        /// <summary>
        /// Sets 57600 baud, no parity and 8 data bits. The 5000 ms timeouts bound the blocking Read
        /// in IsDongleAlive. New caches are allocated, so any partial frame and the reboot window
        /// are discarded.
        /// </summary>
        public void InitCom()
        {
            mIsAdapting = false;
            mIsAdapted = false;

            mSerialPort = new SerialPort();
            mSerialPort.BaudRate = 57600;
            mSerialPort.Parity = Parity.None;
            mSerialPort.DataBits = 8;
            mSerialPort.WriteBufferSize = 16384;
            mSerialPort.ReadBufferSize = 16384;
            mSerialPort.WriteTimeout = 5000;
            mSerialPort.ReadTimeout = 5000;

            mReadBufferCacheLen = 0;
            mReadBuffer = new byte[16384];
            mReadBufferCache = new byte[16384];

            mReBootCheckBufferLen = 0;
            mReBootCheckBuffer = new byte[256];
        }

        /// <summary>
        /// Both buffers are cleared so the reply is not mixed with stale bytes. A 7-byte probe is
        /// sent, then after 100 ms a single Read takes up to 12 bytes. The dongle counts as alive
        /// only if exactly 12 bytes come back, with 0x04,0xFF at the start and 0x1B and 0x04 at
        /// offsets 3 and 4. A reply split across reads, or a read that times out after 5000 ms,
        /// gives false.
        /// </summary>
        public bool IsDongleAlive()
        {
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();
            byte[] d_data = new byte[7];
            d_data[0] = 0x1;
            d_data[1] = 0x1B;
            d_data[2] = 0xFC;
            d_data[3] = 0x03;
            d_data[4] = 0x01;
            d_data[5] = 0x00;
            d_data[6] = 0x00;
            try
            {
                Logger.WriteLine("SendData pc-------->dongle:{0}", BitConverter.ToString(d_data, 0, d_data.Length));
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(100);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("IsDongleAlive Write Exception:{0}", ex);
                return false;
            }
			
            int len = 0;
            byte[] d_data1 = new byte[12];
            try {
                len = mSerialPort.Read(d_data1, 0, 12);
                if (len == 12 && d_data1[0] == 0x4 && d_data1[1] == 0xff
                    && d_data1[3] == 0x1b && (int)d_data1[4] == 0x4)
                {
                    return true;
                }
            } 
            catch (Exception ex)
            {
				Logger.WriteLine("IsDongleAlive Read Exception:{0}", ex);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Writes only the first 10 of the 16 bytes. HandlePackets sends it on tag 0x31. It returns
        /// true once the write succeeds; no reply is read.
        /// </summary>
        public bool notify_cfg()
        {
            byte[] data = new byte[16];
            data[0] = 0x01;
            data[1] = 0x92;
            data[2] = 0xFD;
            data[3] = 0x06;
            data[4] = 0x00;
            data[5] = 0x00;
            data[6] = 0x1b;
            data[7] = 0x00;
            data[8] = 0x01;
            data[9] = 0x00;
            
            try
            {
                mSerialPort.Write(data, 0, 10);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("notify_cfg Write Exception:{0}", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends eight commands in a fixed order, 50 ms apart with 60 ms after the last. All of
        /// them are built in one 42-byte buffer and each write sends only its own prefix. A general
        /// error on the third command is only logged and the sequence goes on; on every other
        /// command an error ends it with false. At the end both buffers are discarded, so the
        /// replies are never parsed as frames.
        /// </summary>
        bool initDongle()
        {
            mSerialPort.DiscardInBuffer();
            mSerialPort.DiscardOutBuffer();

            byte[] d_data = new byte[42];
            d_data[0] = 0x1;
            d_data[1] = 0xa;
            d_data[2] = 0xfe;
            d_data[3] = 0x3;
            d_data[4] = 0xff;
            d_data[5] = 0xff;
            d_data[6] = 0x13;
            
            try
            {
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception:{0}", e);
                return false;
            }

            // The previous command left bytes 4 to 6 set, and the next command is sent at its full
            // 42 bytes. Zeroing first leaves only bytes 0 to 5 and 38 non-zero.
            for (int i = 0; i < 42; i++)
            {
                d_data[i] = 0x00;
            }
            d_data[0] = 0x01;
            d_data[1] = 0x00;
            d_data[2] = 0xfe;
            d_data[3] = 0x26;
            d_data[4] = 0x08;
            d_data[5] = 0x05;
            d_data[38] = 0x1;
            try
            {
                mSerialPort.Write(d_data, 0, 42);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception:{0}", e);
                return false;
            }

            // Bytes 7 to 41 still hold the 42-byte command, for example byte 38 = 0x1, but only 7
            // bytes are written here.
            d_data[0] = 0x01;
            d_data[1] = 0x0A;
            d_data[2] = 0xFE;
            d_data[3] = 0x03;
            d_data[4] = 0xFF;
            d_data[5] = 0xFF;
            d_data[6] = 0x13;
            try
            {
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception1:{0}", e);
            }

            d_data[0] = 0x01;
            d_data[1] = 0x30;
            d_data[2] = 0xFE;
            d_data[3] = 0x03;
            d_data[4] = 0x02;
            d_data[5] = 0xB8;
            d_data[6] = 0x0B;
            try
            {
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception1:{0}", e);
                return false;
            }

            d_data[0] = 0x1;
            d_data[1] = 0x0;
            d_data[2] = 0xFC;
            d_data[3] = 0x01;
            d_data[4] = 0x01;
            try
            {
                mSerialPort.Write(d_data, 0, 5);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception1:{0}", e);
                return false;
            }

            d_data[0] = 0x1;
            d_data[1] = 0x1;
            d_data[2] = 0xFC;
            d_data[3] = 0x01;
            d_data[4] = 0x03;
            try
            {
                mSerialPort.Write(d_data, 0, 5);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception2:{0}", e);
                return false;
            }

            d_data[0] = 0x1;
            d_data[1] = 0x30;
            d_data[2] = 0xFE;
            d_data[3] = 0x03;
            d_data[4] = 0x15;
            d_data[5] = 0x18;
            d_data[6] = 0x00;
            try
            {
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception2:{0}", e);
                return false;
            }

            d_data[0] = 0x1;
            d_data[1] = 0x30;
            d_data[2] = 0xFE;
            d_data[3] = 0x03;
            d_data[4] = 0x16;
            d_data[5] = 0x18;
            d_data[6] = 0x00;
            try
            {
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(50);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception2:{0}", e);
                return false;
            }

            d_data[0] = 0x1;
            d_data[1] = 0x30;
            d_data[2] = 0xFE;
            d_data[3] = 0x03;
            d_data[4] = 0x19;
            d_data[5] = 0xF4;
            d_data[6] = 0x01;
            try
            {
                mSerialPort.Write(d_data, 0, 7);
                Thread.Sleep(60);
            }
            catch (InvalidOperationException)
            {
                mSerialPort.Open();
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteLine("initDongle Write Exception2:{0}", e);
                return false;
            }
            mSerialPort.DiscardOutBuffer();
            mSerialPort.DiscardInBuffer();
            return true;
        }

        /// <summary>
        /// Runs up to three passes over the port names read once at the start, with 50 ms between
        /// passes. For each name it closes the port, sets the name, opens it, then probes and
        /// initializes it. When a port passes both, it records the name, notifies observers, sets
        /// mIsAdapted, attaches the receive handler and returns. A silent port costs the 100 ms
        /// wait plus up to the 5000 ms read timeout, so two silent ports across three passes can
        /// take about 30 s before OnComAdapt(false).
        /// </summary>
        void AdaptComPro()
        {
            mIsAdapted = false;
            mIsAdapting = true;
            String[] comNames = SerialPort.GetPortNames();
            int count = 0;
            int time = 1;
            while (count++ < 3)
            {
                for (int i = 0; i < comNames.ToList().Count; i++)
                {
                    try
                    {
                        if (mSerialPort.IsOpen)
                        {
                            mSerialPort.Close();
                        }
                        mSerialPort.PortName = comNames[i];
                        mSerialPort.Open();
                        if (mSerialPort.IsOpen)
                        {
                            time = 1;
                            // time starts at 1, so each port is probed once per pass. After a
                            // failed init, continue ends this loop and the next name is tried;
                            // that iteration's first step closes this port.
                            while (time-- > 0)
                            {
                                if (IsDongleAlive())
                                {
                                    if (initDongle())
                                    {
                                        Logger.WriteLine("init dongle success:{0}", mSerialPort.PortName);
                                    }
                                    else
                                    {
                                        Logger.WriteLine("init dongle fail:{0}", mSerialPort.PortName);
                                        continue;
                                    }
                                    DeviceMonitor.SerialPortName = mSerialPort.PortName;
                                    OnComAdapt(true);
                                    mIsAdapted = true;
									// A threshold of 1 fires DataReceived for every byte that
									// arrives. Partial frames are then rebuilt in the cache.
									// Mono has no threshold (NotImplementedException) and never raises
									// DataReceived, so a read loop of its own feeds the same handler.
									try { mSerialPort.ReceivedBytesThreshold = 1; }
									catch (NotImplementedException) { StartReadLoop(); }
                                    // Removing the handler before adding it keeps a single
                                    // subscription when ReAdaptCom reruns the pass on the same
                                    // port object.
                                    mSerialPort.DataReceived -= new SerialDataReceivedEventHandler(OnComDataReceived);
                                    mSerialPort.DataReceived += new SerialDataReceivedEventHandler(OnComDataReceived);
                                    Logger.WriteLine("Adapt com port success:{0}", mSerialPort.PortName);
                                    return;
                                }
                            }
                         }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, such as a port in use, closes the port and moves on to the
                        // next name in the same pass.
                        if (mSerialPort != null && mSerialPort.IsOpen)
                        {
                            mSerialPort.Close();
                        }
                        Logger.WriteLine("Write Exception:{0}", ex);
                    }
                }
				Thread.Sleep(50);
            }
            if (!mIsAdapted)
            {
                Logger.WriteLine("Adapt com port fail,please insert dongle");
                OnComAdapt(false);
            }
        }

        /// <summary>
        /// A null or already closed port is left alone. After this, methods that read mSerialPort
        /// without a null check need InitCom to run again first.
        /// </summary>
        public void ClosePort()
        {
            if (mSerialPort != null && mSerialPort.IsOpen)
            {
                try
                {
                    Logger.WriteLine("Close serial port!");
                    mSerialPort.Close();
                    mSerialPort = null;
                }
                catch (Exception ex)
                {
                    Logger.WriteLine("Close Exception:{0}", ex);
                }
            }
        }

		/// <summary>
		/// mReadBuffer takes each raw Read. mReadBufferCache holds bytes not yet cut into frames,
		/// and mReadBufferCacheLen counts them.
		/// </summary>
		private int mReadBufferCacheLen;
        private byte[] mReadBuffer;
        private byte[] mReadBufferCache;
        /// <summary>
        /// The byte at offset 2, held in tag, counts the bytes after the three leading ones, so a
        /// frame spans 3 + tag bytes. For example, with 04 FF 02 29 00 11 cached, tag is 2: the
        /// first five bytes become a ComPacket and 11 moves to the front, leaving a length of 1.
        /// The method calls itself until less than one whole frame remains.
        /// </summary>
        private void HandleRecvBuffer()
        {
            GiveUpDirtyBytes();
            if (mReadBufferCacheLen < 3)
            {
                return;
            }
            byte tag = mReadBufferCache[2];
            if (mReadBufferCacheLen < 3 + tag)
            {
                return;
            }
            byte[] data = new byte[3 + tag];
            for (int i = 0; i < 3 + tag; i++)
            {
                data[i] = mReadBufferCache[i];
            }
            ComPacket comPacket = new ComPacket(data);
            mComPackets.Add(comPacket);

            // The frame's slots are zeroed and the remaining bytes are shifted to the front,
            // clearing each slot they leave.
            int len = 3 + tag;
            for (int i = 0; i < len; i++)
            {
                mReadBufferCache[i] = 0x00;
            }
            int count = mReadBufferCacheLen - (3 + tag);
            for (int i = 0; i < count; i++)
            {
                mReadBufferCache[i] = mReadBufferCache[len + i];
                mReadBufferCache[len + i] = 0x00;
            }
            mReadBufferCacheLen = count;
            HandleRecvBuffer();
        }
        /// <summary>
        /// Copies the first count bytes of mReadBuffer onto the cache's end. On overflow the cached
        /// bytes are dropped. count is clipped to the cache size, though both arrays are 16384
        /// bytes and Read is bounded by mReadBuffer.Length.
        /// </summary>
        private void MergeRecvPackToCache(int count)
        {
            if (mReadBufferCacheLen + count > mReadBufferCache.Length)
            {
                Logger.WriteLine("read cache overflow, discard {0} cached bytes", mReadBufferCacheLen);
                mReadBufferCacheLen = 0;
                if (count > mReadBufferCache.Length)
                {
                    count = mReadBufferCache.Length;
                }
            }
            for (int i = 0; i < count; i++)
            {
                mReadBufferCache[mReadBufferCacheLen++] = mReadBuffer[i];
            }
        }
        /// <summary>
        /// Drops every byte before the first 04 FF pair. If no pair is found but the last byte is
        /// 0x04, that byte is kept, since its 0xFF may arrive in the next chunk. For example, 11 22
        /// 04 leaves 04 with a length of 1, and 11 04 FF 03 leaves 04 FF 03.
        /// </summary>
        private void GiveUpDirtyBytes()
        {
            if (mReadBufferCacheLen == 0)
            {
                return;
            }
            int i = 0;
            for (; i < mReadBufferCacheLen; i++)
            {
                if (mReadBufferCache[i] == 0x04 && mReadBufferCache[i+1] == 0xff)
                {
                    break;
                }
            }
            if (i == mReadBufferCacheLen)
            {
                if (mReadBufferCache[i-1] == 0x04)
                {
                    i--;
                }
            }
            if (i == 0)
            {
                return;
            }
            int j = 0;
            for (int k = i; k < mReadBufferCacheLen; k++)
            {
                mReadBufferCache[j++] = mReadBufferCache[k];
            }
            mReadBufferCacheLen = mReadBufferCacheLen - i;
        }

        /// <summary>
        /// Packets are handled in arrival order and then cleared. Some cases write follow-up
        /// commands straight from the receive path: 0x22 starts service discovery, or handles a
        /// disconnect when the first value byte is 0x01, and 0x27 starts characteristic discovery.
        /// Tag 0x25 resumes scanning only while mIsContinueScan is true, and 0x26 only clears
        /// mIsScanning. Unknown tags are ignored.
        /// </summary>
        private void HandlePackets()
        {
            if (mComPackets.Count == 0)
            {
                return;
            }

            for (int i = 0; i < mComPackets.Count; ++i)
            {
                ComPacket comPacket = mComPackets[i];
                byte tag = comPacket.GetTag();
                switch (tag)
                {
                    case 0x21: //Scan Result   
                        OnScanResult_test(comPacket.GetVal());
                        break;
                    case 0x22:
                        byte[] dataTemp = comPacket.GetVal();
                        if (dataTemp[0] == 0x01)
                        {
                            OnDisConnect();//连接 -> 断开
                        }
                        else
                        {
                            mIsContinueScan = false;
                            DiscoveryServ(0x0000);
                        }
                        break;
                    case 0x23:
                        OnDataRecv(comPacket.GetVal());
                        break;
                    case 0x25:
                        mIsScanning = false;
                        if (mIsContinueScan)
                        {
                            StartScan_continue();
                        }
                        break;
                    case 0x26:
                        mIsScanning = false;
                        break;
                    case 0x27:
                        DiscoveryChars(0x0000);
                        break;
                    case 0x29:
                        OnConnect();
                        break;
                    case 0x30:
                        OnNotify(0x01);
                        Logger.WriteLine("please push button : ");
                        break;
                    case 0x31:
                        notify_cfg();
                        break;
                    default:
                        break;
                }
            }
            mComPackets.Clear();
        }

        private void OnComDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // During an adapt pass the bytes stay in the port, for IsDongleAlive and initDongle to
            // read or discard.
            if (mIsAdapting)
            {
                return;
            }

            if (mSerialPort.IsOpen)
            {
                try
                {
                    // Reads whatever is available, up to 16384 bytes. The raw chunk goes to the
                    // reboot check first, then into the cache, then through splitting and
                    // dispatch. An exception anywhere in that chain is only logged.
                    int len = mSerialPort.Read(mReadBuffer, 0, mReadBuffer.Length);
                    byte[] bytes = new byte[len];
                    for (int i = 0; i < len; i++)
                    {
                        bytes[i] = mReadBuffer[i];
                    }
                    Logger.WriteLine("OnComDataReceived pc<--------dongle:{0}", BitConverter.ToString(bytes));
                    ReBootAdapt(bytes);
                    MergeRecvPackToCache(len);
                    HandleRecvBuffer();
                    HandlePackets();
                }
                catch (System.Exception ex)
                {
                    Logger.WriteLine("Read Exception:{0}", mSerialPort.PortName + "\n" + ex);
                }
            }
        }

        /// <summary>
        /// Polls the adapted port on a background thread until it closes, InitCom replaces it or an
        /// adapt pass starts (that pass starts a new loop once it succeeds).
        /// </summary>
        private void StartReadLoop()
        {
            // The port is captured so the loop ends once InitCom assigns a new object or the field
            // is set to null, because port == mSerialPort then fails. It polls every 5 ms and
            // passes null event args, which OnComDataReceived does not read. Read errors are
            // swallowed.
            SerialPort port = mSerialPort;
            Thread reader = new Thread(() =>
            {
                while (port == mSerialPort && port.IsOpen && !mIsAdapting)
                {
                    try { if (port.BytesToRead > 0) OnComDataReceived(port, null); } catch (Exception) { }
                    Thread.Sleep(5);
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        private void OnComAdapt(bool success)
        {
            // mIsAdapting is cleared for both outcomes, so after a failure a later OnDeviceArrive
            // can start a new pass.
            mIsAdapting = false;
            foreach (ComObserver observer in mComObserver)
            {
                observer.onComAdapt(success);
            }
        }
        /// <summary>
        /// The value holds 6 MAC bytes, 1 RSSI byte, then a UTF-8 name that ends at the first zero
        /// byte or at the end of the value. For example, a 10-byte value ending in 41 42 00 gives
        /// the name "AB". A value shorter than 7 bytes throws, and the catch in OnComDataReceived
        /// logs it.
        /// </summary>
        private void OnScanResult_test(byte[] data)
        {
            Logger.WriteLine("OnScanResult_test:{0}", BitConverter.ToString(data));
            byte[] mac = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                mac[i] = data[i];
            }
            byte rssi = data[6];
            int strLen = 0; //返回的设备名的长度
            for (int i = 0; i < data.Length - 7; i++)
            {
                if (data[i + 7] == 0)
                {
                    break;
                }
                strLen++;
            }
            byte[] strBytes = new byte[strLen];
            for (int i = 0; i < strLen; i++)
            {
                strBytes[i] = data[7 + i];
            }
            OnScanResult(Encoding.UTF8.GetString(strBytes), mac, rssi);
        }
        private void OnScanResult(string name, byte[] mac, byte rssi)
        {
            Logger.WriteLine("Notify-----------+------------name:{0}", name);
            foreach (ComObserver observer in mComObserver)
            {
                    observer.onLeScan(name, mac, rssi);
            }
        }
        private int mReBootCheckBufferLen;
        private byte[] mReBootCheckBuffer;
        /// <summary>
        /// Collects bytes into a 256-byte window. A chunk of 256 bytes or more replaces the window
        /// with its last 256 bytes. A smaller chunk is appended as far as it fits, and the rest is
        /// dropped; for example, with 250 cached, 6 bytes of a 10-byte chunk are kept.
        /// </summary>
        private void MergeToReBootBuffer(byte[] data)
        {
            if (data.Length >= 256)
            {
                for (int i = 0; i < 256; i++)
                {
                    mReBootCheckBuffer[i] = data[data.Length-256+i];
                }
				mReBootCheckBufferLen = 256;
                return;
            }
            int should = 0;
            int rest = 256 - mReBootCheckBufferLen;
            if (rest < data.Length)
            {
                should = rest;
            }
            else
            {
                should = data.Length;
            }
            for (int i = 0; i < should; i++)
            {
                mReBootCheckBuffer[mReBootCheckBufferLen + i] = data[i];
            }
            mReBootCheckBufferLen += should;
        }
        /// <summary>
        /// Compares ComPacketFactory.ToCheckIsReBootTagArray with the window starting at start. Any
        /// mismatching byte gives false.
        /// </summary>
        private bool IsReBootTagArray(int start)
        {
            for (int i = 0; i < ComPacketFactory.ToCheckIsReBootTagArray.Length; i++)
            {
                if (mReBootCheckBuffer[start + i] != ComPacketFactory.ToCheckIsReBootTagArray[i])
                {
                    Logger.WriteLine("IsReBootTagArray: false");
                    return false;
                }
            }
            Logger.WriteLine("IsReBootTagArray: true");
            return true;
        }
        private void ReBootAdapt(byte[] data)
        {
            MergeToReBootBuffer(data);
			// The check runs once for each full window of 256 received bytes, not for each chunk.
			if (mReBootCheckBufferLen == 256)
			{
				int idxOf02 = Util.IndexOfByte(mReBootCheckBuffer, 0x02);
				Logger.WriteLine("idxOf02:" + idxOf02);
				// The 0x02 byte must be within the first seven bytes of the window, and the tag
				// array must follow right after it. A negative index skips the check.
				if (0 <= idxOf02 && idxOf02 <= 6)
				{
					if (IsReBootTagArray(idxOf02 + 1))
					{
						Logger.WriteLine("mIsAdapting:" + mIsAdapting);
						if (!mIsAdapting)
						{
							Logger.WriteLine("reboot...");
							// Starts a new adapt thread on the current port.
							ReAdaptCom();
						}
					}
				}
				// The window is emptied after every check, whether or not it matched.
				for (int i = 0; i < 256; i++)
				{
					mReBootCheckBuffer[i] = 0;
				}
				mReBootCheckBufferLen = 0;
			}
        }

        //处理data
        private void OnDataRecv(byte[] data)
        {
            // Value bytes from tag 0x23 packets are passed to each observer unchanged.
            foreach (ComObserver observer in mComObserver)
            {
                observer.onDataRecv(data);
            }
        }

        private void OnServiceDiscoverred()
        {
            // Requests gather state from TransController only when DeviceManager reports no bonded
            // device.
            if (!DeviceManager.Instance().HasBondDevice())
            {
                TransController.Instance().RequestGatherState();
            }
        }

        /// <summary>
        /// Zeroes both buffers, resets the cached length and drops pending packets, so the next
        /// bytes start a fresh frame.
        /// </summary>
        private void ClearBuffer()
        {
            for (int i = 0; i < mReadBuffer.Length; i++)
            {
                mReadBuffer[i] = 0x00;
            }
            mReadBufferCacheLen = 0;
            for (int i = 0; i < mReadBufferCache.Length; i++)
            {
                mReadBufferCache[i] = 0x00;
            }

            mComPackets.Clear();
        }

        private void OnConnect()
        {
            Logger.WriteLine("OnConnect");
            mIsConnected = true;
            foreach (ComObserver observer in mComObserver)
            {
                // Observers receive state 0 here and 1 in OnDisConnect.
                observer.onConnectStateChange(0);
            }
        }

        private void OnDisConnect()
        {
            Logger.WriteLine("OnDisConnect observers:" + mComObserver.Count);
            mIsConnected = false;
            foreach (ComObserver observer in mComObserver)
            {
                observer.onConnectStateChange(1);
            }
            // Clearing mIsScanning first keeps StartScan's already-scanning guard from blocking
            // the restart. StartScan also sends a disconnect command before scanning.
            mIsScanning = false;
            StartScan();
        }

        private void OnNotify(byte code)
        {
            Logger.WriteLine("OnNotify observers:" + mComObserver.Count);
            foreach (ComObserver observer in mComObserver)
            {
                // Each observer receives onNotify(1).
                observer.onNotify(1);
            }
        }
    }
}
