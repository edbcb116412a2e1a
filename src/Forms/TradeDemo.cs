/*
 * Demonstrates signing and verifying a transaction record through the native DCTokenKernel.dll
 * library. Loading the form hands the library a managed SendData callback, and the buttons then
 * initialize the device, generate a key pair, sign and verify. Sign and Verify build the same byte
 * record from the payer, payee, amount and order fields. Sign leaves the signature in the
 * unmanaged buffer output and Verify reads it back from there, so Verify depends on Sign having
 * run first on the same instance. The form is a singleton obtained through Instance().
 */
using NoPass.Authentication;
using NoPass.Utils;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NoPass.Forms
{
	public class TradeDemo : Form
	{

		/// <summary>
		/// Shape of the transport callback passed to DCToken_InitFun: the buffers are raw pointers,
		/// and the receive length is passed by ref.
		/// </summary>
		public delegate int SendDataCallBack(IntPtr pbSendBuffer, int lSendLength, IntPtr pbRecvBuffer, ref int plRecvLength, bool encrypt);

		private IContainer components;
		private GroupBox groupBox1;
		private TextBox NumAmount;
		private TextBox PayeeName;
		private TextBox PayerName;
		private Label orderNum;
		private Label Money;
		private Label Beneficiary;
		private Label Payer;
		private Label orderName;
		private GroupBox groupBox2;
		private TextBox resultsSigned;
		private GroupBox groupBox3;
		public TextBox vefifySignature;
		private Button deviceInit;
        private Button Sign;
		private Button Verify;
		/// <summary>
		/// Keeps the callback delegate reachable; without this field the garbage collector could
		/// reclaim it while native code still holds its function pointer.
		/// </summary>
		private TradeDemo.SendDataCallBack sendDataCallBack;
		/// <summary>
		/// 500 bytes of unmanaged memory that carry the signature from Sign to Verify.
		/// </summary>
		private IntPtr output = Marshal.AllocHGlobal(500);
		/// <summary>
		/// 256 zero bytes used to clear the start of output before each signing.
		/// </summary>
		private byte[] resetdata = new byte[256];
		public TextBox textBox1;
		private Button button1;
        private Button button2;
        private static TradeDemo instance;
        /// <summary>
        /// Passed by ref to DCToken_SignData as a capacity of 256, and its value afterwards sizes
        /// the copy of the signature.
        /// </summary>
        private int outlen ;

        /// <summary>
        /// Every handler treats a return of 0 from the int-returning imports as success.
        /// </summary>
        [DllImport("DCTokenKernel.dll")]
        private static extern void DCToken_InitFun(TradeDemo.SendDataCallBack fa);

        [DllImport("DCTokenKernel.dll")]
        private static extern int DCToken_VerifySignData([In] byte[] lpOrigData, int dwOrigDataLen, [In] byte[] lpSignData, int dwSignData);

        [DllImport("DCTokenKernel.dll")]
        private static extern int DCToken_SignData([In] byte[] lpData, int dwDataLen, IntPtr lpOutData, ref int lpdwOutDataLen);

        [DllImport("DCTokenKernel.dll")]
        private static extern int DCToken_GenKeyPair();

        [DllImport("DCTokenKernel.dll")]
        private static extern int DCToken_InitDevice();

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.orderName = new System.Windows.Forms.Label();
            this.NumAmount = new System.Windows.Forms.TextBox();
            this.PayeeName = new System.Windows.Forms.TextBox();
            this.PayerName = new System.Windows.Forms.TextBox();
            this.orderNum = new System.Windows.Forms.Label();
            this.Money = new System.Windows.Forms.Label();
            this.Beneficiary = new System.Windows.Forms.Label();
            this.Payer = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.resultsSigned = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.vefifySignature = new System.Windows.Forms.TextBox();
            this.deviceInit = new System.Windows.Forms.Button();
            this.Sign = new System.Windows.Forms.Button();
            this.Verify = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // groupBox1
            this.groupBox1.Controls.Add(this.orderName);
            this.groupBox1.Controls.Add(this.NumAmount);
            this.groupBox1.Controls.Add(this.PayeeName);
            this.groupBox1.Controls.Add(this.PayerName);
            this.groupBox1.Controls.Add(this.orderNum);
            this.groupBox1.Controls.Add(this.Money);
            this.groupBox1.Controls.Add(this.Beneficiary);
            this.groupBox1.Controls.Add(this.Payer);
            this.groupBox1.Location = new System.Drawing.Point(12, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(250, 156);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "交易数据内容";
            // orderName
            this.orderName.AutoSize = true;
            this.orderName.Location = new System.Drawing.Point(94, 127);
            this.orderName.Name = "orderName";
            this.orderName.Size = new System.Drawing.Size(83, 12);
            this.orderName.TabIndex = 7;
            this.orderName.Text = "1000000000150";
            // NumAmount
            this.NumAmount.Location = new System.Drawing.Point(83, 92);
            this.NumAmount.Name = "NumAmount";
            this.NumAmount.Size = new System.Drawing.Size(100, 21);
            this.NumAmount.TabIndex = 6;
            this.NumAmount.Text = "50";
            // PayeeName
            this.PayeeName.Location = new System.Drawing.Point(83, 61);
            this.PayeeName.Name = "PayeeName";
            this.PayeeName.Size = new System.Drawing.Size(100, 21);
            this.PayeeName.TabIndex = 5;
            this.PayeeName.Text = "赵四";
            // PayerName
            this.PayerName.Location = new System.Drawing.Point(83, 29);
            this.PayerName.Name = "PayerName";
            this.PayerName.Size = new System.Drawing.Size(100, 21);
            this.PayerName.TabIndex = 4;
            this.PayerName.Text = "王二";
            // orderNum
            this.orderNum.AutoSize = true;
            this.orderNum.Location = new System.Drawing.Point(16, 127);
            this.orderNum.Name = "orderNum";
            this.orderNum.Size = new System.Drawing.Size(47, 12);
            this.orderNum.TabIndex = 3;
            this.orderNum.Text = "订单号:";
            // Money
            this.Money.AutoSize = true;
            this.Money.Location = new System.Drawing.Point(16, 95);
            this.Money.Name = "Money";
            this.Money.Size = new System.Drawing.Size(59, 12);
            this.Money.TabIndex = 2;
            this.Money.Text = "金额(￥):";
            // Beneficiary
            this.Beneficiary.AutoSize = true;
            this.Beneficiary.Location = new System.Drawing.Point(22, 64);
            this.Beneficiary.Name = "Beneficiary";
            this.Beneficiary.Size = new System.Drawing.Size(47, 12);
            this.Beneficiary.TabIndex = 1;
            this.Beneficiary.Text = "收款人:";
            // Payer
            this.Payer.AutoSize = true;
            this.Payer.Location = new System.Drawing.Point(16, 32);
            this.Payer.Name = "Payer";
            this.Payer.Size = new System.Drawing.Size(47, 12);
            this.Payer.TabIndex = 0;
            this.Payer.Text = "付款人:";
            // groupBox2
            this.groupBox2.Controls.Add(this.resultsSigned);
            this.groupBox2.Location = new System.Drawing.Point(13, 204);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(249, 127);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "签名结果";
            // resultsSigned
            this.resultsSigned.Location = new System.Drawing.Point(17, 16);
            this.resultsSigned.Multiline = true;
            this.resultsSigned.Name = "resultsSigned";
            this.resultsSigned.Size = new System.Drawing.Size(214, 103);
            this.resultsSigned.TabIndex = 0;
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(32, 498);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(181, 21);
            this.textBox1.TabIndex = 5;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // button1
            this.button1.Location = new System.Drawing.Point(30, 459);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "test";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // groupBox3
            this.groupBox3.Controls.Add(this.vefifySignature);
            this.groupBox3.Location = new System.Drawing.Point(13, 341);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(249, 112);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "验证签名结果";
            // vefifySignature
            this.vefifySignature.Location = new System.Drawing.Point(17, 20);
            this.vefifySignature.Multiline = true;
            this.vefifySignature.Name = "vefifySignature";
            this.vefifySignature.Size = new System.Drawing.Size(214, 81);
            this.vefifySignature.TabIndex = 1;
            // deviceInit
            this.deviceInit.Location = new System.Drawing.Point(9, 3);
            this.deviceInit.Name = "deviceInit";
            this.deviceInit.Size = new System.Drawing.Size(75, 23);
            this.deviceInit.TabIndex = 3;
            this.deviceInit.Text = "设备初始化";
            this.deviceInit.UseVisualStyleBackColor = true;
            this.deviceInit.Click += new System.EventHandler(this.deviceInit_Click);
            // Sign
            this.Sign.Location = new System.Drawing.Point(105, 2);
            this.Sign.Name = "Sign";
            this.Sign.Size = new System.Drawing.Size(75, 23);
            this.Sign.TabIndex = 4;
            this.Sign.Text = "交易数据签名";
            this.Sign.UseVisualStyleBackColor = true;
            this.Sign.Click += new System.EventHandler(this.Sign_Click);
            // Verify
            this.Verify.Location = new System.Drawing.Point(202, 3);
            this.Verify.Name = "Verify";
            this.Verify.Size = new System.Drawing.Size(75, 23);
            this.Verify.TabIndex = 5;
            this.Verify.Text = "验证签名";
            this.Verify.UseVisualStyleBackColor = true;
            this.Verify.Click += new System.EventHandler(this.Verify_Click);
            // button2
            this.button2.Location = new System.Drawing.Point(169, 459);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "生成密钥对";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // TradeDemo
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 531);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.Verify);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Sign);
            this.Controls.Add(this.deviceInit);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "TradeDemo";
            this.Text = "交易演示";
            this.Load += new System.EventHandler(this.TradeDemo_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TradeDemo()
	    {
	        this.InitializeComponent();
	    }
		/// <summary>
		/// Lazily creates the single form; later calls return the same object.
		/// </summary>
		public static TradeDemo Instance()
		{
			if (instance == null)
			{
				instance = new TradeDemo();
			}
			return instance;
		}
		private void Sign_Click(object sender, EventArgs e)
		{

            Logger.WriteLine("Sign------------------------------------------------------------");
            int num = 0;
            // The layout is [0][payer][1][payee][2][amount][3][order]: payer and payee take two
            // bytes per character, amount and order one. With the default texts this gives 2*2 +
            // 2*2 + 2 + 13 = 23, so the array holds 27 bytes. The copy lengths assume
            // Util.strToHexByte yields at least that many bytes, or Array.Copy throws.
            int num2 = this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2 + this.NumAmount.TextLength + this.orderName.Text.Length;
            byte[] array = new byte[num2 + 4];
            array[0] = 0;
            Array.Copy(Util.strToHexByte(this.PayerName.Text), 0, array, 1, this.PayerName.TextLength * 2);
            array[1 + this.PayerName.TextLength * 2] = 1;
            Array.Copy(Util.strToHexByte(this.PayeeName.Text), 0, array, 2 + this.PayerName.TextLength * 2, this.PayeeName.TextLength * 2);
            array[2 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2] = 2;
            Array.Copy(Util.strToHexByte(this.NumAmount.Text), 0, array, 3 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2, this.NumAmount.TextLength);
            array[3 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2 + this.NumAmount.TextLength] = 3;
            Array.Copy(Util.strToHexByte(this.orderName.Text), 0, array, 4 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2 + this.NumAmount.TextLength, this.orderName.Text.Length);
            Logger.WriteLine("Sign_click inputdata>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + BitConverter.ToString(array));
            Logger.WriteLine("Sign_click  len>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + num2.ToString());
            for (int i = 0; i < 256; i++)
            {
                this.resetdata[i] = 0;
            }
            // Clears the first 256 bytes of output and announces a 256-byte capacity before
            // signing.
            Marshal.Copy(this.resetdata, 0, this.output, 256);
            this.outlen = 256;
            num = TradeDemo.DCToken_SignData(array, num2, this.output, ref this.outlen);
            if (num == 0)
            {
                // On success the first outlen bytes of output are the signature, which is shown as
                // hex.
                byte[] array2 = new byte[this.outlen];
                Marshal.Copy(this.output, array2, 0, this.outlen);
                this.resultsSigned.Text = Util.byteToHexStr(array2);
            }
            else
            {
                this.resultsSigned.Text = "签名失败，错误码：" + Convert.ToString(num);
            }
		}
		private void Verify_Click(object sender, EventArgs e)
		{

            Logger.WriteLine("Verify------------------------------------------------------------");
            int num = 0;
            // The record below must be built byte for byte as in Sign_Click, or verification
            // compares different data.
            byte[] array = new byte[256];
            int lpdwOutDataLen = 256;
            int num2 = this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2 + this.NumAmount.TextLength + this.orderName.Text.Length;
            byte[] array2 = new byte[num2 + 4];
            array2[0] = 0;
            Array.Copy(Util.strToHexByte(this.PayerName.Text), 0, array2, 1, this.PayerName.TextLength * 2);
            array2[1 + this.PayerName.TextLength * 2] = 1;
            Array.Copy(Util.strToHexByte(this.PayeeName.Text), 0, array2, 2 + this.PayerName.TextLength * 2, this.PayeeName.TextLength * 2);
            array2[2 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2] = 2;
            Array.Copy(Util.strToHexByte(this.NumAmount.Text), 0, array2, 3 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2, this.NumAmount.TextLength);
            array2[3 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2 + this.NumAmount.TextLength] = 3;
            Array.Copy(Util.strToHexByte(this.orderName.Text), 0, array2, 4 + this.PayerName.TextLength * 2 + this.PayeeName.TextLength * 2 + this.NumAmount.TextLength, this.orderName.Text.Length);
            Logger.WriteLine("Verify data inputdata>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + BitConverter.ToString(array2));
            Logger.WriteLine("Verify data  len>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + num2.ToString());
            // Reads a fixed 256 bytes from output and passes 256 as the signature length.
            Marshal.Copy(this.output, array, 0, lpdwOutDataLen);
            num = TradeDemo.DCToken_VerifySignData(array2, num2, array, lpdwOutDataLen);
            // The outcome goes only to the log; the vefifySignature box is not updated here.
            if (num == 0)
            {
                Logger.WriteLine("VerifySignData success");
            }
            else
            {
                Logger.WriteLine("VerifySignData fail！error code:" + Convert.ToString(num));
            }
		}

        private void TradeDemo_Load(object sender, EventArgs e)
        {
            // Registers Trade.SendData with the library when the form loads, before any button can
            // be clicked.
            this.sendDataCallBack = new TradeDemo.SendDataCallBack(NoPass.Authentication.Trade.SendData);
            TradeDemo.DCToken_InitFun(this.sendDataCallBack);
		}

        /// <summary>
        /// Strips spaces and turns each pair of hex digits into a byte, so "0A 1B" gives {0x0A,
        /// 0x1B}. An odd length is padded with a space so the last digit still forms a pair.
        /// Non-hex characters make Convert.ToByte throw FormatException.
        /// </summary>
        private static byte[] strToToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if (hexString.Length % 2 != 0)
            {
                hexString += " ";
            }
            byte[] array = new byte[hexString.Length / 2];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return array;
        }
		/// <summary>
		/// Sends the bytes typed in textBox1 straight to Trade.SendData with encrypt set to false
		/// and logs the reply. The fixed block pins the array so its address stays valid for the
		/// call. recvLength is passed by ref, and its value afterwards sizes the copy from the
		/// 100-byte ptrOut.
		/// </summary>
		private unsafe void button1_Click(object sender, EventArgs e)
		{
			byte[] bytes = TradeDemo.strToToHexByte(this.textBox1.Text);
			int num = bytes.Length;
			int recvLength = 0;
			fixed (byte* ptr = bytes)
			{
				IntPtr ptrIn = new IntPtr((void*)ptr);
				IntPtr ptrOut = Marshal.AllocHGlobal(100);
				NoPass.Authentication.Trade.SendData(ptrIn, num, ptrOut, ref recvLength, false);
				byte[] array = new byte[recvLength];
				Marshal.Copy(ptrOut, array, 0, recvLength);
				Logger.WriteLine(BitConverter.ToString(array));
			}
		}
		private void deviceInit_Click(object sender, EventArgs e)
		{

            Logger.WriteLine("InitDevice------------------------------------------------------------");
            int num = TradeDemo.DCToken_InitDevice();
		    if (num == 0)
			{
            Logger.WriteLine("init device success!");
			}
			else
			{
                Logger.WriteLine("init device faile!");
			}
		}

        private void button2_Click(object sender, EventArgs e)
        {
            Logger.WriteLine("GenKeyPair------------------------------------------------------------");
            int num = TradeDemo.DCToken_GenKeyPair();
            if (num == 0)
            {
                Logger.WriteLine("GenKeyPair success!");
            }
            else
            {
                Logger.WriteLine("GenKeyPair faile!");
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }
	}
}
