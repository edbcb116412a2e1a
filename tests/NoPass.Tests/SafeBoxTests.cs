/*
 * Tests the app lock, the full-screen lock and the file safe box of the unlocked app by calling
 * MainFunction's private handlers and fields through reflection. Each test makes its own files
 * outside the box with UserFile and brings them in with Encrypt or a simulated drop. Results are
 * checked in the library folder filepath, in the folderContainer panels, in FilePath.dat under
 * safeBoxBackupPath and in the Decrypt folder. Handlers that ask a question start through
 * app.Click, and ConfirmWarning answers them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceStandIn;
using NoPass.Forms;
using NoPass.Properties;
using NoPass.Utils;
using Xunit;

namespace NoPass.Tests
{
    /// <summary>The lock and the file safe box in the running, unlocked app.</summary>
    [Collection("app")]
    public class SafeBoxTests
    {
        /// <summary>
        /// Covers private instance members as well, since the handlers and fields used here are
        /// found by name.
        /// </summary>
        const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// DialogKey is the key the tests pass to Encrypt in place of the one an add handler would
        /// pass after its file dialog.
        /// </summary>
        const string DialogKey = "<FILE_CRYPT_KEY>", DropKey = "1234567812345678";
        readonly StartupApp app;
        MainFunction Main { get { return app.Main; } }

        /// <summary>
        /// Each test unlocks the shared app first.
        /// </summary>
        public SafeBoxTests(StartupApp app)
        {
            this.app = app;
            app.Unlocked();
            if (Util.Language == null) // as Program.Main reads it (the lock screen lays out by it)
                app.Ui(() => Util.IniReadValues("Language", "Language", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.ini")));
        }

        /// <summary>
        /// Get reads off the calling thread; Set and Call run on the UI thread.
        /// </summary>
        object Get(string field) { return typeof(MainFunction).GetField(field, F).GetValue(Main); }
        void Set(string field, object v) { app.Ui(() => typeof(MainFunction).GetField(field, F).SetValue(Main, v)); }
        /// <summary>
        /// Call invokes synchronously, so it suits handlers that open no dialog. Handlers that ask
        /// a question go through app.Click instead.
        /// </summary>
        void Call(string method, params object[] args) { app.Ui(() => { typeof(MainFunction).GetMethod(method, F).Invoke(Main, args); }); }
        /// <summary>
        /// The folder the current view lists. As the asserts show, it ends with a backslash.
        /// </summary>
        string Lib { get { return (string)Get("filepath"); } }
        Panel Item(string name)
        {
            // The listed panel whose first child's text equals name, such as encclip31.mp4 for
            // clip31.mp4. Returns null if there is none.
            return app.Ui(() => Main.folderContainer.Controls.OfType<Panel>().FirstOrDefault(p => p.Controls.Count > 0 && p.Controls[0].Text == name));
        }

        /// <summary>A file of the user's, outside the safe box.</summary>
        static string UserFile(string name, out byte[] data)
        {
            // Each file gets its own temp folder, so restore can be checked against different
            // folders.
            string dir = Path.Combine(Path.GetTempPath(), "user-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The size and the Random seed both come from the name's length. report32.txt has 12
            // characters, so it gets 5012 bytes, and names of different lengths get different
            // contents.
            data = new byte[5000 + name.Length];
            new Random(name.Length).NextBytes(data);
            File.WriteAllBytes(Path.Combine(dir, name), data);
            return Path.Combine(dir, name);
        }

        void DragIn(string path)
        {
            // A FileDrop DataObject with the single path, handed to the drop handler as a Move
            // drop.
            DataObject d = new DataObject(DataFormats.FileDrop, new[] { path });
            Call("folderContainer_DragDrop", Main.folderContainer, new DragEventArgs(d, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
        }

        void ConfirmWarning(string text)
        {
            // Waits for the question text, then presses Yes through BeginInvoke so the test is not
            // held by what Yes starts.
            app.Until(() => app.WarningShows(text), "asked: " + text);
            Yes();
        }

        /// <summary>As the click does: what Yes starts may open a dialog that runs on.</summary>
        void Yes() { app.Search.BeginInvoke(new Action(() => WarningWindow.Instance().Yes.PerformClick())); }

        [Fact]
        public void LockingTheAppRemovesDecryptedCopiesAndAMatchingFingerUnlocks()
        {
            // A file already in Decrypt must be gone once the app locks.
            Directory.CreateDirectory("Decrypt");
            File.WriteAllText("Decrypt/open.txt", "plain");
            app.Click(Main, "lockForm_Click");
            app.Until(() => Main.lockSoftware.Visible, "locked");
            Assert.False(File.Exists("Decrypt/open.txt"));
            // The next fingerprint request matches, so label1_Click unlocks the app.
            app.Sa.NextFinger = Finger.Match;
            app.Click(Main, "label1_Click");
            app.Until(() => !Main.lockSoftware.Visible && Main.IsAuthed(), "unlocked");
        }

        [Fact]
        public void FullScreenLockShowsTheWallpaperRetriesAfterATimeoutAndOnlyAMatchingFingerLeaves()
        {
            app.Click(Main, "LOCK_Click");
            // LOCK_Click asks first. After Yes, the lock screen must show its wallpaper and ask
            // for the finger.
            ConfirmWarning(Resources.isLockScreen);
            LockScreen ls = null;
            app.Until(() => (ls = LockScreen.Instance()).Visible && app.WarningShows(Resources.BrushFingerprintToAuth), "full-screen lock");
            Assert.NotNull(app.Ui(() => ls.ScreenLockPicture.Image));
            // The device does not answer in time: the lock says so and asks again; no finger then.
            app.Sa.NextFinger = Finger.None;
            // Called straight from the test to raise the timeout path. The notice and the
            // follow-up question must then appear while the lock stays up.
            ls.onAuthFpTransTimeout();
            app.Until(() => Application.OpenForms.OfType<LockScreenWarningWindow>().Any(w => w.Visible
                && w.Controls.Cast<Control>().Any(c => c.Text == Resources.AuthFpTimeout)), "timeout notice");
            app.Until(() => app.WarningShows("点击‘是’将继续认证指纹，\n点击‘否’将进入登录界面"), "no finger: go on?");
            Assert.True(app.Ui(() => ls.Visible));
            // A matching finger for the check that Yes starts, so the lock closes and the main
            // window returns in its normal state.
            app.Sa.NextFinger = Finger.Match;
            Yes();
            app.Until(() => ls.IsDisposed || !ls.Visible, "left the lock");
            app.Until(() => Main.Visible && Main.WindowState == FormWindowState.Normal, "main window back");
        }

        [Fact]
        public void OpeningALibraryListsWhatItHolds()
        {
            byte[] data;
            string src = UserFile("clip31.mp4", out data);
            Call("video_Click", null, EventArgs.Empty);
            Assert.EndsWith("Encrypt\\视频库\\", Lib);
            Main.Encrypt(src, DialogKey, Lib); // as addVideo_Click does after its file dialog
            // The document view does not list the stored clip, and the video view does, so each
            // view lists only its own folder.
            Call("doc_Click", null, EventArgs.Empty);
            Assert.Null(Item("encclip31.mp4"));
            Call("video_Click", null, EventArgs.Empty);
            Assert.NotNull(Item("encclip31.mp4"));
        }

        [Fact]
        public void DraggingAFileInEncryptsItRemovesTheOriginalAndRecordsItsFolder()
        {
            byte[] data;
            string src = UserFile("report32.txt", out data);
            Call("doc_Click", null, EventArgs.Empty);
            DragIn(src);
            // The drop acts as a move, so the original file is gone.
            Assert.False(File.Exists(src));
            byte[] stored = File.ReadAllBytes(Lib + "encreport32.txt");
            // The stored file must differ from the original bytes.
            Assert.False(stored.Length == data.Length && stored.SequenceEqual(data));
            Assert.NotNull(Item("encreport32.txt"));
            // The last line of FilePath.dat holds the JSON record of the drop: the original name
            // and its folder, ending in "/".
            string record = File.ReadAllLines(Main.safeBoxBackupPath + "FilePath.dat").Last();
            RecordPath r = JsonConvert<RecordPath>.JsonToObject(record);
            Assert.Equal("report32.txt", r.filename);
            Assert.Equal(Path.GetDirectoryName(src) + "/", r.path);
        }

        [Fact]
        public void OpeningAFileDecryptsItIntoTheDecryptFolder()
        {
            byte[] data;
            string src = UserFile("photo33.png", out data);
            Call("pic_Click", null, EventArgs.Empty);
            Main.Encrypt(src, DialogKey, Lib); // as addPic_Click does
            Call("pic_Click", null, EventArgs.Empty);
            // A double click decrypts into Decrypt under the original name, without the enc
            // prefix.
            Call("folderItem_MouseDoubleClick", Item("encphoto33.png"), null);
            Assert.Equal(data, File.ReadAllBytes("Decrypt/photo33.png"));
        }

        [Fact]
        public void RestoringADraggedInFileWritesTheSameBytesBackToItsFolder()
        {
            byte[] data, shortData, longData;
            string src = UserFile("movie34.avi", out data);
            // "tax34.pdf" ends the name "2024tax34.pdf", and each file sits in its own folder.
            // Restore must pick each record by the full name.
            string shortName = UserFile("tax34.pdf", out shortData), longName = UserFile("2024tax34.pdf", out longData);
            Call("video_Click", null, EventArgs.Empty);
            DragIn(src);
            DragIn(shortName);
            DragIn(longName);
            // Picks the single panel as a click would.
            Set("multipleSelect", false);
            Set("folderPanel", Item("encmovie34.avi"));
            app.Click(Main, "recoverFile_Click");
            ConfirmWarning("是否恢复文件？");
            // Restore writes the bytes back to the recorded folder and removes both the stored
            // file and its line in FilePath.dat.
            app.Until(() => File.Exists(src) && Item("encmovie34.avi") == null, "restored");
            Assert.Equal(data, File.ReadAllBytes(src));
            Assert.False(File.Exists(Lib + "encmovie34.avi"));
            Assert.DoesNotContain(File.ReadAllLines(Main.safeBoxBackupPath + "FilePath.dat"), l => l.Contains("movie34.avi"));

            // A file whose name ends another's goes back to its own folder, and the other keeps
            // its record and is restored to its own.
            foreach (string f in new[] { longName, shortName })
            {
                // The longer name is restored first, so the shorter file's record must still be
                // found afterwards.
                Set("folderPanel", Item("enc" + Path.GetFileName(f)));
                app.Click(Main, "recoverFile_Click");
                ConfirmWarning("是否恢复文件？");
                app.Until(() => File.Exists(f) && Item("enc" + Path.GetFileName(f)) == null, "restored " + f);
            }
            Assert.Equal(longData, File.ReadAllBytes(longName));
            Assert.Equal(shortData, File.ReadAllBytes(shortName));
            // Nothing named 2024tax34.pdf may land in the short file's folder.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(shortName), "2024tax34.pdf")));
        }

        [Fact]
        public void NewFolderRenameCutPasteDeleteAndBothViews()
        {
            byte[] data;
            string src = UserFile("scan35.png", out data);
            Call("pic_Click", null, EventArgs.Empty);
            string lib = Lib;
            Main.Encrypt(src, DialogKey, lib);
            Call("pic_Click", null, EventArgs.Empty);
            // newFolder_Click makes a folder whose name is in folderName and opens the m_tb text
            // box. Losing focus applies the typed name.
            Call("newFolder_Click", null, EventArgs.Empty);
            string made = (string)Get("folderName");
            Assert.True(Directory.Exists(lib + made));
            TextBox edit = (TextBox)Get("m_tb");
            app.Ui(() => edit.Text = "Trips35");
            Call("m_tb_LostFocus", edit, EventArgs.Empty);
            Assert.True(Directory.Exists(lib + "Trips35"));
            Assert.NotNull(Item("Trips35"));

            // Cuts the file, opens Trips35 with a double click, and pastes, which moves the file
            // into it.
            Set("folderPanel", Item("encscan35.png"));
            Call("cutFile_Click", null, EventArgs.Empty);
            Call("item_MouseDoubleClick", Item("Trips35"), null);
            Assert.EndsWith("Trips35\\", Lib);
            Call("paste_Click", null, EventArgs.Empty);
            Assert.True(File.Exists(lib + "Trips35\\encscan35.png"));
            Assert.False(File.Exists(lib + "encscan35.png"));

            // details and bigPic switch the view, and isBigPicSelect follows. The file stays
            // listed in both views.
            Call("details_Click", null, EventArgs.Empty);
            Assert.False((bool)Get("isBigPicSelect"));
            Assert.NotNull(Item("encscan35.png"));
            Call("bigPic_Click", null, EventArgs.Empty);
            Assert.True((bool)Get("isBigPicSelect"));

            Set("folderPanel", Item("encscan35.png"));
            // The delete uses the chosen panel and encFileName.
            Set("encFileName", "encscan35.png");
            app.Click(Main, "fileDelet_Click");
            ConfirmWarning("是否删除选中项？");
            app.Until(() => !File.Exists(lib + "Trips35\\encscan35.png") && Item("encscan35.png") == null, "file deleted");

            // A name the system refuses (an empty one) is answered with a warning, and the folder
            // keeps its name.
            Call("newFolder_Click", null, EventArgs.Empty);
            made = (string)Get("folderName");
            app.Ui(() => edit.Text = "");
            // Started through app.Click because the refusal opens a warning.
            app.Click(Main, "m_tb_LostFocus");
            app.Until(() => app.WarningShows("重命名失败"), "the refused rename");
            Assert.True(Directory.Exists(lib + "Trips35\\" + made));
            // The warning goes by itself, and the wait keeps it from lingering into the next test.
            app.Until(() => !app.WarningShows("重命名失败"), "the warning to go");
        }
    }
}
