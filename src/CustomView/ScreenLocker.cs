/*
 * Manages the overlay images that cover a parent form while authentication is needed or while a
 * password is being read. The constructor builds four overlays once. Auth locking shows
 * LockScreenTop with LockScreenBottom, and read-pass locking shows LockScreenTop with
 * PassWordCover. The Refresh methods show the separate ReLock overlay. Each lock mode keeps its
 * own flag, and before an overlay is shown, the font methods set its text size and positions from
 * the UI language and MainFunction's Recoverdata state.
 */
using System;
using System.Drawing;
using System.Linq;

namespace NoPass.CustomView
{
    public class ScreenLocker
    {
        public LockScreenTop LockScreenTop;
        public LockScreenTop ReLock;
        public LockScreenBottom LockScreenBottom;
        private PassWordCover PassWordCover;
        private System.Windows.Forms.Form mparent;
        public float fontsize;
        private bool mIsLockedForAuth=false;
        public bool mIsLockedForReadPass=false;
        private bool isrelock;
        /// <summary>
        /// All overlays are created here with a fixed 490-pixel height; LockScreenTop and
        /// PassWordCover take the parent's width, the others a fixed 295.
        /// </summary>
        public ScreenLocker(System.Windows.Forms.Form parent)
        {
            mparent = parent;
            LockScreenTop = new LockScreenTop(mparent,NoPass.Properties.Resources.authbackground);
            LockScreenTop.Location =new Point(0, 30);//设置碗型背景图位置 左上角
            LockScreenTop.Name = "LockScreenTop";
            LockScreenTop.Size = new System.Drawing.Size(parent.Width,490);
            LockScreenTop.TabIndex = 0;
            ReLock = new LockScreenTop(mparent,NoPass.Properties.Resources.relock);
            ReLock.Location = new Point(0, 30);
            ReLock.Name = "LockScreenTop";
            ReLock.Size = new System.Drawing.Size(295, 490);
            ReLock.TabIndex = 0;
            LockScreenBottom = new LockScreenBottom(mparent, NoPass.Properties.Resources.authpicture);
            LockScreenBottom.Location =new Point(0, 36);
            LockScreenBottom.Name = "LockScreenBottom";
            LockScreenBottom.Size = new System.Drawing.Size(295, 490);
            LockScreenBottom.TabIndex = 0;
            PassWordCover = new PassWordCover(mparent, NoPass.Properties.Resources.readpassostoken);
            PassWordCover.Location = new Point(0, 36);
            PassWordCover.Name = "PassWordCover";
            PassWordCover.Size = new System.Drawing.Size(parent.Width, 490);
            PassWordCover.TabIndex = 0;
        }
        public void SetIsLockedForAuth(bool locked)
        {
            mIsLockedForAuth = locked;
        }
        public bool IsLockedForAuth()
        {
            return mIsLockedForAuth;
        }
        /// <summary>
        /// The flag guard makes repeated calls harmless: fonts are set and overlays shown only on
        /// the first call, until UnlockForAuth clears the flag.
        /// </summary>
        public void LockForAuth()//锁 显示遮盖层 认证
        {
            if (!mIsLockedForAuth)
            {
                SetLockScreenTopFontSize(LockScreenTop,false);
                SetIsLockedForAuth(true);

                LockScreenTop.Warning = NoPass.Properties.Resources.LockTopText2;
                LockScreenTop.show();//显示背景图片 上方

                SetLockScreenBottomChangedeviceSize();
                LockScreenBottom.show();
                mIsLockedForAuth = true;
            }
        }
        /// <summary>
        /// Shows ReLock with index 1 and auth font settings, without changing either lock flag.
        /// </summary>
        public void RefressLockForAuth()//再次认证
        {
            SetLockScreenTopFontSize(ReLock, false);
            ReLock.index = 1;
            ReLock.show();

        }
        /// <summary>
        /// Besides dismissing the overlays, this clears MainFunction's mBleState and BatteryPercent
        /// background images, and dismisses ReLock in case a refresh showed it.
        /// </summary>
        public void UnlockForAuth()
        {
            mIsLockedForAuth = false;
            NoPass.Forms.MainFunction.Instance().mBleState.BackgroundImage = null;
            NoPass.Forms.MainFunction.Instance().BatteryPercent.BackgroundImage = null;
            SetIsLockedForAuth(false);
            ReLock.dismiss();
            LockScreenTop.dismiss();//去除背景图片
            LockScreenBottom.dismiss();//去除图片 认证
        }

        public void SetIsLockedForReadPass(bool locked)
        {
            mIsLockedForReadPass = locked;
        }
        public bool IsLockedForReadPass()
        {
            return mIsLockedForReadPass;
        }
        /// <summary>
        /// Unlike LockForAuth this has no guard, so every call re-applies fonts and shows both
        /// overlays again.
        /// </summary>
        public void LockForReadPass(string warninginfo)
        {
            LockScreenTop.isLockForPassRecovery = true;
            SetLockScreenTopFontSize(LockScreenTop,true);
            SetIsLockedForReadPass(true);
            LockScreenTop.Warning = warninginfo;//显示warning文字
                LockScreenTop.show();//显示背景图片 上方
                PassWordCover.DeviceName = NoPass.Utils.DeviceManager.Instance().GetNickName();
                // A nickname of "unknow" falls back to the connected device's name.
                if (PassWordCover.DeviceName == "unknow")
                {
                    PassWordCover.DeviceName = NoPass.Utils.DeviceManager.Instance().GetConnectedDeviceName();
                }
                PassWordCover.show();
        }
        public void RefreshLockForReadPass()
        {
            SetLockScreenTopFontSize(ReLock, true);
            ReLock.index = 1;
            ReLock.show();

        }
        public void UnlockForReadPass()
        {
            SetIsLockedForReadPass(false);
            ReLock.dismiss();
            LockScreenTop.dismiss();//去除背景图片 上
            PassWordCover.dismiss();//去除背景图片 下
        }
        #region "fonts"
        /// <summary>
        /// Chooses by UI language, checking "en" before "ja"; readpass only matters for Japanese.
        /// Example: Japanese with no recovery data and readpass true gives FirstAuthPosition 60,
        /// PasswordPosition 20, AuthPosition 160 at 9 pt; any other language without recovery data
        /// gives 20, 70, 88 at 14 pt.
        /// </summary>
        public void SetLockScreenTopFontSize(LockScreenTop parent, bool readpass) {
            if (NoPass.Utils.Util.Language.Contains("en")) {
                if (NoPass.Forms.MainFunction.Instance().Recoverdata) {
                    parent.FirstAuthPosition = 33;
                    parent.fontSize = 10.5f;
                    parent.AuthPosition = 10;
                } else {
                    parent.FirstAuthPosition = 20;
                    parent.fontSize = 11.5f;
                    parent.AuthPosition = 57;
                }

                parent.PasswordPosition = 28;
            } else if (NoPass.Utils.Util.Language.Contains("ja")) {
                // This branch does not set PasswordPosition, so it keeps whatever value an earlier
                // call left on that overlay.
                if (NoPass.Forms.MainFunction.Instance().Recoverdata) {
                    parent.FirstAuthPosition = 50;
                    parent.fontSize = 9f;
                    parent.AuthPosition = 5;
                } else if (readpass) {
                    parent.FirstAuthPosition = 60;
                    parent.PasswordPosition = 20;
                    parent.AuthPosition = 160;
                    parent.fontSize = 9f;
                } else {
                    parent.FirstAuthPosition = 20;
                    parent.PasswordPosition = 0;
                    parent.AuthPosition = 37;
                    parent.fontSize = 12f;
                }
            } else {
                if (NoPass.Forms.MainFunction.Instance().Recoverdata) {
                    parent.AuthPosition = 53;
                } else {
                    parent.AuthPosition = 88;
                }
                parent.FirstAuthPosition = 20;
                parent.PasswordPosition = 70;
                parent.fontSize = 14f;
            }
        }

        /// <summary>
        /// Only LockScreenBottom carries this size, and LockForAuth applies it just before showing
        /// that overlay.
        /// </summary>
        public void SetLockScreenBottomChangedeviceSize() {
            if (NoPass.Utils.Util.Language.Contains("en")) {
                LockScreenBottom.ChangeDeviceSize = 120;
            } else if (NoPass.Utils.Util.Language.Contains("ja")) {
                LockScreenBottom.ChangeDeviceSize = 160;
            } else {
                LockScreenBottom.ChangeDeviceSize = 80;
            }
        }
        #endregion
    }
}
