/*
 * Drives the unlocked password library end to end. LibraryApp wraps the main window so that tests
 * can post its handlers onto the UI thread and fill the dialogs those handlers open. Its Idle
 * method waits until no transaction, delete thread or modal window is left. LibraryTests then
 * checks each feature from three sides: the entries and rows in the main window, the records the
 * device holds, and the entries Util.GetUserData reads back from UserData.dat. Tests of the app
 * collection share one StartupApp, so every entry name gets a random suffix to keep tests and runs
 * apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using NoPass.Controller;
using NoPass.Forms;
using NoPass.Observer;
using NoPass.Utils;
using Xunit;
using static NoPass.Tests.Reflect;
using Record = DeviceStandIn.Record;

namespace NoPass.Tests
{
    /// <summary>
    /// Drives the running, unlocked app of the "app" collection (started from its start window
    /// against the device stand-in) through the main window's own handlers on its thread.
    /// </summary>
    public class LibraryApp
    {
        /// <summary>
        /// The text a detail field shows while its secret is hidden. Tests compare against it to
        /// tell a masked field from a revealed one.
        /// </summary>
        public const string Mask = "●●●●●●●●";
        public readonly StartupApp App;
        public readonly MainFunction Mf;
        /// <summary>Exceptions from the handlers this class starts.</summary>
        public static string Errors = "";
        /// <summary>
        /// Idle looks in these types' static instance fields as well as in Application.OpenForms
        /// when it checks for a modal window.
        /// </summary>
        private static readonly Type[] Windows = { typeof(WEB), typeof(APP), typeof(Important), typeof(AddFromModule), typeof(WarningWindow), typeof(Transparent) };

        /// <summary>
        /// Unlocks the shared app before taking its main window. It then waits for Idle so a test
        /// never starts while an earlier test's transaction or dialog is still running.
        /// </summary>
        public LibraryApp(StartupApp app)
        {
            App = app;
            app.Unlocked();
            Mf = app.Main;
            Idle();
        }

        /// <summary>
        /// The device object the app talks to. Tests read its Records and set NextFinger to choose
        /// the answer to the next fingerprint request.
        /// </summary>
        public StandIn Dev { get { return App.Sa; } }

        /// <summary>
        /// Polls done every 40 ms on the calling thread. Once more than ms milliseconds have passed
        /// since the first check, it throws with what and the handler exceptions gathered in
        /// Errors. With the default of 15000, a condition still false after 15 s fails the test.
        /// </summary>
        public static void Until(Func<bool> done, string what, int ms = 15000)
        {
            for (int t = Environment.TickCount; !done(); Thread.Sleep(40))
                if (Environment.TickCount - t > ms) throw new TimeoutException("waiting for " + what + "\n" + Errors);
        }

        /// <summary>Runs on the UI thread and waits for the result (also while a dialog is up).</summary>
        public T Ui<T>(Func<T> f) { return (T)Mf.Invoke(f); }
        /// <summary>
        /// Control.Invoke blocks until the delegate has run on the UI thread. A handler that waits
        /// in a dialog would therefore hold the test, so such handlers go through Post.
        /// </summary>
        public void Ui(Action a) { Mf.Invoke(a); }
        /// <summary>Starts a handler on the UI thread without waiting (it may open a dialog).</summary>
        public void Post(Action a) { Mf.BeginInvoke((Action)(() => { try { a(); } catch (Exception e) { Errors += e + "\n"; } })); }
        /// <summary>
        /// Calls the named handler on o with a null sender and EventArgs.Empty through Post. The
        /// test goes on while the handler may sit in a dialog, so callers follow it with Idle or
        /// Until.
        /// </summary>
        public void Click(object o, string handler) { Post(() => Call(o, handler, null, EventArgs.Empty)); }

        /// <summary>No transaction running, no deletion under way and no dialog or message up.</summary>
        public void Idle(int ms = 20000)
        {
            // Idle needs four things: both transaction slots of TransController are empty, the
            // main window's delete thread has ended, and no open form or dialog instance is modal.
            // The modal check runs on the UI thread.
            try
            {
                Until(() => Get(TransController.Instance(), "mCurTrans") == null && Get(TransController.Instance(), "mCacheTrans") == null
                    && !(Get(Mf, "threadDeletePass") is Thread deleting && deleting.IsAlive) && Ui(() => !Application.OpenForms.Cast<Form>().Concat(Windows.Select(t => Static(t, "instance") as Form)).Any(f => f != null && f.Modal)), "the program to be idle", ms);
            }
            catch (TimeoutException e)
            {
                // On timeout the message names the transaction still current and each visible
                // form, marks the modal ones and adds any message text, so a hang shows which step
                // is stuck.
                throw new TimeoutException(e.Message + ": " + Get(TransController.Instance(), "mCurTrans") + ", "
                    + string.Join(", ", Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name + (f.Modal ? " (modal) " : " ") + Message()))) + "\n" + Errors);
            }
        }

        /// <summary>The text of the message window while it is up, else null.</summary>
        public string Message()
        {
            // Reads the WarningWindow's static instance on the UI thread. A missing, disposed or
            // hidden instance counts as no message; otherwise the text comes from its WarningText
            // label.
            return Ui(() =>
            {
                WarningWindow w = (WarningWindow)Static(typeof(WarningWindow), "instance");
                return w != null && !w.IsDisposed && w.Visible ? ((Label)Get(w, "WarningText")).Text : null;
            });
        }

        /// <summary>Adds a website the way a user does: add / custom, fill in, save.</summary>
        public PassWordLibInfo AddSite(string name, string url, string user, string password, string folder = "工作")
        {
            // Posted rather than invoked, so the test is not held while the website dialog is up.
            Post(() => Mf.addFromCustom_Click(null, EventArgs.Empty));
            Until(() => Ui(() => WEB.Instance().Visible), "the website dialog");
            Ui(() =>
            {
                WEB w = WEB.Instance();
                w.appnameText.Text = name;
                w.urlText.Text = url;
                w.usernameText.Text = user;
                w.passwordText.Text = password;
                w.folderType.Text = folder;
            });
            // Save also runs through Post. Idle then waits for the device write to end before the
            // entry is looked up by name, and null comes back if no entry carries that account.
            Click(Ui(() => WEB.Instance()), "save_Click");
            Idle();
            return Entry(name);
        }

        public PassWordLibInfo Entry(string name)
        {
            // Looks through the website, app and note lists in that order and takes the first
            // entry whose account equals name. Names must therefore be unique across all three,
            // which the tests' random suffixes give.
            return Ui(() => Mf.WebInfo.Concat(Mf.APPInfo).Concat(Mf.ImportantInfo).FirstOrDefault(p => p.account == name));
        }

        /// <summary>The record the device keeps for an entry, or null.</summary>
        public Record OnDevice(PassWordLibInfo p)
        {
            Record r;
            // The device keys records by the entry's index. Null means the device holds no record
            // in that slot, which is how the tests confirm a delete.
            return Dev.Device.Records.TryGetValue(p.index, out r) ? r : null;
        }

        public string[] Rows()
        {
            // The list view's row texts in display order, read on the UI thread.
            return Ui(() => Mf.infoList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        /// <summary>Shows the list of sites and chooses the named row as a click does.</summary>
        public void Select(string name, string view = "siteInfo_Click")
        {
            // Runs the view handler first to fill infoList. This is the site list by default;
            // Favorites_Click or safeInfo_Click switch lists. Both steps use Invoke, so these
            // handlers must not open a dialog.
            Ui(() => Call(Mf, view, null, EventArgs.Empty));
            // Clears the old selection, marks only rows whose text equals name, then raises the
            // row click so the detail panel shows that entry.
            Ui(() =>
            {
                Mf.infoList.SelectedItems.Clear();
                foreach (ListViewItem i in Mf.infoList.Items)
                    i.Selected = i.Text == name;
                Call(Mf, "infoList_Click", Mf.infoList, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Text of the main-window control held in the named field, such as showPassword or
        /// showUsername.
        /// </summary>
        public string Show(string field) { return Ui(() => ((Control)Get(Mf, field)).Text); }

        /// <summary>Puts text in the search box and lets its key-up handler filter the rows.</summary>
        public void Search(string text)
        {
            // The KeyUp handler receives an Enter key event. Tests pass an empty text to leave the
            // search and see the full list again.
            Ui(() => { Mf.searchContent.Text = text; Call(Mf, "toolStripTextBox1_KeyUp", Mf.searchContent, new KeyEventArgs(Keys.Enter)); });
        }

        /// <summary>Chooses the first row as a click does.</summary>
        public void ClickFirstRow()
        {
            // Throws if the list has no rows.
            Ui(() => { Mf.infoList.Items[0].Selected = true; Call(Mf, "infoList_Click", Mf.infoList, EventArgs.Empty); });
        }
    }

    [Collection("app")]
    public class LibraryTests
    {
        private readonly LibraryApp app;
        private readonly MainFunction mf;

        /// <summary>
        /// Each test builds a new LibraryApp, which waits for the shared app to be idle first.
        /// </summary>
        public LibraryTests(StartupApp startup)
        {
            app = new LibraryApp(startup);
            mf = app.Mf;
        }

        /// <summary>
        /// Appends the first six hex digits of a new GUID, so Name("b") gives for example
        /// "b3f9a1c". Entries from different tests and runs then never share a name.
        /// </summary>
        private static string Name(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }

        /// <summary>
        /// Checks that the rows shown and the entry list behind them stay in the same order through
        /// search and sort, so a row index always names the right entry.
        /// </summary>
        [Fact]
        public void Browse_search_and_sort_keep_rows_and_entries_together()
        {
            string tag = Name("b");
            app.AddSite(tag + "Zeta", "https://zeta.example/", "u1", "pw1");
            app.AddSite(tag + "Alpha", "https://alpha.example/", "u2", "pw2");
            // Without a search, the rows follow WebInfo one for one.
            app.Ui(() => Reflect.Call(mf, "siteInfo_Click", null, EventArgs.Empty));
            Assert.Equal(app.Ui(() => mf.WebInfo.Select(p => p.account).ToArray()), app.Rows());

            app.Search(tag);
            // The search keeps the insertion order: Zeta, added first, comes before Alpha.
            Assert.Equal(new[] { tag + "Zeta", tag + "Alpha" }, app.Rows());

            // A click on column 0 sorts ascending by name. searchItem, the list behind the search
            // rows, must follow the same order.
            app.Ui(() => Sort.ListView_ColumnClick(mf.infoList, new ColumnClickEventArgs(0)));
            Assert.Equal(new[] { tag + "Alpha", tag + "Zeta" }, app.Rows());
            Assert.Equal(app.Rows(), app.Ui(() => mf.searchItem.Select(p => p.account).ToArray()));
            // A second click on the same column reverses the order, and sortStyle then reads 2.
            app.Ui(() => Sort.ListView_ColumnClick(mf.infoList, new ColumnClickEventArgs(0)));
            Assert.Equal(new[] { tag + "Zeta", tag + "Alpha" }, app.Rows());
            Assert.Equal(2, app.Ui(() => (int)mf.sortStyle));

            // Without the search, the full list and its rows follow the same column order.
            app.Ui(() => Reflect.Call(mf, "toolStripButton4_Click", null, EventArgs.Empty));
            // Column 1 holds the url. After its sort the urls are in ascending order, and WebInfo
            // has been reordered with the rows.
            app.Ui(() => Sort.ListView_ColumnClick(mf.infoList, new ColumnClickEventArgs(1)));
            string[] urls = app.Ui(() => mf.infoList.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
            Assert.Equal(urls.OrderBy(u => u).ToArray(), urls);
            Assert.Equal(app.Rows(), app.Ui(() => mf.WebInfo.Select(p => p.account).ToArray()));
        }

        [Fact]
        public void Clicking_a_row_shows_the_entry_with_its_secrets_masked()
        {
            string name = Name("view");
            PassWordLibInfo p = app.AddSite(name, "https://view.example/login", "viewer", "s3cret", "邮件");
            app.Select(name);
            Assert.True(app.Ui(() => mf.showPanel.Visible));
            Assert.Equal(name, app.Show("showAccount"));
            Assert.Equal("https://view.example/login", app.Show("showUrl"));
            Assert.Equal("viewer", app.Show("showUsername"));
            // The password field shows the mask until plainText_Click reveals it.
            Assert.Equal(LibraryApp.Mask, app.Show("showPassword"));
            // selectItemIndex holds the entry's device index as a byte, and selectListIndex holds
            // its position in WebInfo.
            Assert.Equal(p.index, app.Ui(() => (byte)Reflect.Get(mf, "selectItemIndex")));
            Assert.Equal(app.Ui(() => mf.WebInfo.IndexOf(mf.WebInfo.First(x => x.account == name))), app.Ui(() => mf.selectListIndex));
        }

        [Fact]
        public void Password_is_shown_and_copied_and_a_second_verification_entry_needs_the_finger()
        {
            string name = Name("copy");
            app.AddSite(name, "https://copy.example/", "copier", "Pa55-word");
            app.Select(name);
            // Idle after each click lets any device transaction the handler starts end before the
            // field or the clipboard is read.
            app.Click(mf, "plainText_Click");
            app.Idle();
            Assert.Equal("Pa55-word", app.Show("showPassword"));
            app.Click(mf, "CopyPasswordToClipboard_Click");
            app.Idle();
            // The clipboard is read on the UI thread, because Windows Forms clipboard calls need
            // an STA thread.
            Assert.Equal("Pa55-word", app.Ui(() => Clipboard.GetText()));
            app.Click(mf, "CopyUsernameToClipboard_Click");
            app.Idle();
            Assert.Equal("copier", app.Ui(() => Clipboard.GetText()));

            // Second verification on: the device then wants the finger; a wrong one leaves the
            // password masked, the right one shows it, and a copy reads it with the finger too.
            app.Click(mf, "verifyAgainSwitch_Click");
            app.Idle();
            // Bit 0 of flag marks second verification.
            Assert.Equal(1, app.Entry(name).flag & 1);
            app.Select(name);
            // The device answers the next fingerprint request with a wrong finger, so the field
            // stays masked.
            app.Dev.NextFinger = Finger.Wrong;
            app.Click(mf, "plainText_Click");
            app.Idle();
            Assert.Equal(LibraryApp.Mask, app.Show("showPassword"));
            // The test expects this click to reveal the password, so the wrong answer covered only
            // the one earlier request.
            app.Click(mf, "plainText_Click");
            app.Idle();
            Assert.Equal("Pa55-word", app.Show("showPassword"));
            app.Select(name);
            // The clipboard is set to "-" first, so the check proves this copy wrote the password
            // rather than an earlier copy.
            app.Ui(() => Clipboard.SetText("-"));
            app.Click(mf, "CopyPasswordToClipboard_Click");
            app.Idle();
            Assert.Equal("Pa55-word", app.Ui(() => Clipboard.GetText()));
        }

        /// <summary>
        /// Adds a site from the first template and checks its kind, module and url. It then edits
        /// and deletes the site as a favourite.
        /// </summary>
        [Fact]
        public void A_website_from_a_template_is_written_with_its_module()
        {
            string user = Name("tpl");
            // Posted because the template window stays open. Until then waits for the window to
            // list at least one template.
            app.Post(() => Reflect.Call(mf, "addFromModule_Click", null, EventArgs.Empty));
            LibraryApp.Until(() => app.Ui(() => AddFromModule.Instance().Visible && AddFromModule.Instance().sitebShow.Items.Count > 0), "the template list");
            // mf.emails[0] is taken as the template behind the first row. The name, module and url
            // are compared with it.
            WebItem t = app.Ui(() => mf.emails[0]);
            app.Ui(() => AddFromModule.Instance().sitebShow.Items[0].Selected = true);
            // A double click on the selected row opens the website dialog, prefilled from the
            // template.
            app.Post(() => Reflect.Call(AddFromModule.Instance(), "listView1_MouseDoubleClick", null, null));
            LibraryApp.Until(() => app.Ui(() => WEB.Instance().Visible), "the website dialog");
            Assert.Equal(t.name, app.Ui(() => WEB.Instance().appnameText.Text));
            app.Ui(() => { WEB.Instance().appnameText.Text = user; WEB.Instance().usernameText.Text = user; WEB.Instance().passwordText.Text = "tplpw"; });
            app.Click(app.Ui(() => WEB.Instance()), "save_Click");
            app.Idle();
            PassWordLibInfo p = app.Entry(user);
            // T is 6 here, against 3 for a custom site below, and moduleTypeIndex is 1.
            Assert.Equal(6, p.T);
            Assert.Equal(1, p.moduleTypeIndex);
            Assert.Equal(t.moduleIndex, p.moduleIndex);
            Assert.Equal(t.url, p.url);
            Assert.Equal("电子邮件", p.filename);
            Assert.Equal("tplpw", app.OnDevice(p).Password);
            // The template window is closed once the save is done.
            Assert.False(app.Ui(() => AddFromModule.Instance().Visible));

            // As a favourite, an edit keeps one favourite copy, and a delete from the favourites
            // also removes the record on disk (both keyed by the module and the url).
            app.Select(user);
            // Makes the site a favourite. The edit below must then leave exactly one favourite
            // copy carrying the new username.
            app.Click(mf, "favoritesSwitch_Click");
            app.Idle();
            app.Select(user);
            app.Click(mf, "edit_Click");
            LibraryApp.Until(() => app.Ui(() => WEB.Instance().Visible), "the edit dialog");
            app.Ui(() => WEB.Instance().usernameText.Text = "tplnew");
            app.Click(app.Ui(() => WEB.Instance()), "save_Click");
            app.Idle();
            Assert.Equal(new[] { "tplnew" }, app.Ui(() => mf.FavoritesInfo.Where(x => x.account == user).Select(x => x.username).ToArray()));
            // The delete is made from the favourites view, yet it must still remove the device
            // record and the entry in UserData.dat.
            app.Select(user, "Favorites_Click");
            app.Click(mf, "Delete1_Click");
            // Delete asks first, and Yes_Click on the main window answers the question.
            LibraryApp.Until(() => app.Message() != null, "the delete question");
            app.Click(mf, "Yes_Click");
            app.Idle();
            Assert.Null(app.OnDevice(p));
            Assert.DoesNotContain(Util.GetUserData("UserData.dat", false), x => x.account == user);
        }

        [Fact]
        public void A_custom_website_is_written_and_a_missing_name_is_refused()
        {
            // The dialog opens with an empty name, and only the password is filled in.
            app.Post(() => mf.addFromCustom_Click(null, EventArgs.Empty));
            LibraryApp.Until(() => app.Ui(() => WEB.Instance().Visible), "the website dialog");
            app.Ui(() => WEB.Instance().passwordText.Text = "x");
            // Counted before the save, to prove the refused save wrote nothing to the device.
            int records = app.Dev.Device.Records.Count;
            app.Click(app.Ui(() => WEB.Instance()), "save_Click");
            LibraryApp.Until(() => app.Message() == "名称不能为空", "the empty-name warning");
            // Nothing here closes the warning, so the wait lasts until it goes by itself. The
            // website dialog must still be up for a retry.
            LibraryApp.Until(() => !app.Ui(() => Application.OpenForms.OfType<WarningWindow>().Any(f => f.Modal)), "the warning to go");
            Assert.True(app.Ui(() => WEB.Instance().Visible));
            Assert.Equal(records, app.Dev.Device.Records.Count);
            // Cancel closes the dialog so that AddSite can open it afresh.
            app.Click(app.Ui(() => WEB.Instance()), "cancel_Click");
            app.Idle();

            string name = Name("site");
            PassWordLibInfo p = app.AddSite(name, "https://custom.example/", "me@custom", "cUst0m");
            // T 3 marks a custom site, and web_default is its picture when none is picked.
            Assert.Equal(3, p.T);
            Assert.Equal("web_default", p.picname);
            Assert.Equal("cUst0m", app.OnDevice(p).Password);
            // The record's Url bytes hold the entry's fields as UTF-8 text, which Util.DataSplit
            // parses back, so the name is stored on the device as well.
            Assert.Equal(name, Util.DataSplit(Encoding.UTF8.GetString(app.OnDevice(p).Url)).account);
            Assert.Contains(Util.GetUserData("UserData.dat", false), x => x.account == name && x.index == p.index);
        }

        [Fact]
        public void An_app_account_is_written_with_the_icon_picked()
        {
            app.Post(() => Reflect.Call(mf, "addAPP_Click_1", null, EventArgs.Empty));
            LibraryApp.Until(() => app.Ui(() => APP.Instance().Visible), "the app dialog");
            // The dialog starts with efficiencyName[0] as the name. Clicking pictureBox3 picks
            // index 2, which sets the name and picName; picName is the image key without ".png".
            Assert.Equal(app.Ui(() => APP.Instance().efficiencyName[0]), app.Ui(() => APP.Instance().appnameText.Text));
            app.Ui(() => Reflect.Call(APP.Instance(), "icon_Click", APP.Instance().pictureBox3, EventArgs.Empty));
            string picked = app.Ui(() => APP.Instance().appnameText.Text);
            Assert.Equal(app.Ui(() => APP.Instance().efficiencyName[2]), picked);
            Assert.Equal(app.Ui(() => mf.appClassifyImg.Images.Keys[2].Replace(".png", "")), app.Ui(() => APP.Instance().picName));
            string name = Name("app");
            app.Ui(() => { APP.Instance().appnameText.Text = name; APP.Instance().usernameText.Text = "appuser"; APP.Instance().passwordText.Text = "apppw"; });
            app.Click(app.Ui(() => APP.Instance()), "save_Click");
            app.Idle();
            PassWordLibInfo p = app.Entry(name);
            // flag >> 2 gives the kind of entry: 1 for this app account, 2 for the note below.
            Assert.Equal(1, p.flag >> 2);
            Assert.Equal("appuser", p.username);
            Assert.Equal("apppw", app.OnDevice(p).Password);
            Assert.Contains(name, app.Rows());
        }

        [Fact]
        public void A_secure_note_is_written_and_its_text_read_back()
        {
            string name = Name("note");
            app.Post(() => Reflect.Call(mf, "addImportant_Click", null, EventArgs.Empty));
            LibraryApp.Until(() => app.Ui(() => Important.Instance().Visible), "the note dialog");
            app.Ui(() =>
            {
                Important.Instance().appnameText.Text = name;
                Important.Instance().infoText.Text = "door code 4711";
                // The third control of picList picks the picture that is checked below as
                // security_info_note.
                Reflect.Call(Important.Instance(), "picList_Click", Important.Instance().picList.Controls[2], EventArgs.Empty);
            });
            app.Click(app.Ui(() => Important.Instance()), "save_Click");
            app.Idle();
            PassWordLibInfo p = app.Entry(name);
            Assert.Equal(2, p.flag >> 2);
            Assert.Equal("security_info_note", p.picname);
            // The device keeps the note's text in the record's password field.
            Assert.Equal("door code 4711", app.OnDevice(p).Password);
            app.Select(name, "safeInfo_Click");
            // The note details hide the text behind the mask until infoPlain_Click is used.
            Assert.Equal(LibraryApp.Mask, app.Show("showInfo"));
            app.Click(mf, "infoPlain_Click");
            app.Idle();
            Assert.Equal("door code 4711", app.Show("showInfo"));

            // Kept as a favourite and edited there after another note's dialog picked another
            // picture, it keeps its own picture.
            app.Click(mf, "favoritesSwitch_Click");
            app.Idle();
            // Another note dialog is opened, given the fourth picture and cancelled. The later
            // edit must not take that picture over.
            app.Post(() => Reflect.Call(mf, "addImportant_Click", null, EventArgs.Empty));
            LibraryApp.Until(() => app.Ui(() => Important.Instance().Visible), "the note dialog");
            app.Ui(() => Reflect.Call(Important.Instance(), "picList_Click", Important.Instance().picList.Controls[3], EventArgs.Empty));
            app.Click(app.Ui(() => Important.Instance()), "cancel_Click");
            app.Idle();
            app.Select(name, "Favorites_Click");
            app.Click(mf, "edit_Click");
            LibraryApp.Until(() => app.Ui(() => Important.Instance().Visible), "the edit dialog");
            // Saving the favourite unchanged must keep the note's own picture.
            app.Click(app.Ui(() => Important.Instance()), "save_Click");
            app.Idle();
            Assert.Equal("security_info_note", app.Entry(name).picname);
        }

        [Fact]
        public void Editing_a_site_changes_it_on_the_device_in_the_list_and_on_disk()
        {
            string name = Name("edit");
            PassWordLibInfo p = app.AddSite(name, "https://old.example/", "olduser", "oldpw");
            app.Select(name);
            app.Click(mf, "edit_Click");
            LibraryApp.Until(() => app.Ui(() => WEB.Instance().Visible), "the edit dialog");
            // The edit dialog is filled from the entry, including the password the device holds.
            Assert.Equal("oldpw", app.Ui(() => WEB.Instance().passwordText.Text));
            Assert.Equal("olduser", app.Ui(() => WEB.Instance().usernameText.Text));
            app.Ui(() => { WEB.Instance().usernameText.Text = "newuser"; WEB.Instance().urlText.Text = "https://new.example/"; WEB.Instance().passwordText.Text = "newpw"; });
            app.Click(app.Ui(() => WEB.Instance()), "save_Click");
            app.Idle();
            PassWordLibInfo q = app.Entry(name);
            // An edit keeps the device index, so it rewrites the same record instead of adding
            // one.
            Assert.Equal(p.index, q.index);
            Assert.Equal("newuser", q.username);
            Assert.Equal("https://new.example/", q.url);
            Assert.Equal("newpw", app.OnDevice(q).Password);
            Assert.Equal("newuser", Util.DataSplit(Encoding.UTF8.GetString(app.OnDevice(q).Url)).username);
            Assert.Equal("newuser", Util.GetUserData("UserData.dat", false).Single(x => x.account == name).username);
            // The detail panel already shows the new user once the save has finished.
            Assert.Equal("newuser", app.Show("showUsername"));

            // While a search shows it, the row keeps the edited entry too.
            app.Search(name);
            app.ClickFirstRow();
            app.Click(mf, "edit_Click");
            LibraryApp.Until(() => app.Ui(() => WEB.Instance().Visible), "the edit dialog");
            app.Ui(() => WEB.Instance().usernameText.Text = "thirduser");
            app.Click(app.Ui(() => WEB.Instance()), "save_Click");
            app.Idle();
            // Choosing the row again under the search must show the user from the second edit.
            app.ClickFirstRow();
            Assert.Equal("thirduser", app.Show("showUsername"));
            // Clears the search so that later tests see the full list.
            app.Search("");
        }

        [Fact]
        public void Favourite_and_second_verification_switch_on_and_off()
        {
            string name = Name("fav");
            PassWordLibInfo p = app.AddSite(name, "https://fav.example/", "f", "favpw");
            app.Select(name);
            app.Click(mf, "favoritesSwitch_Click");
            app.Idle();
            // Bit 1 of flag marks a favourite. The device keeps the same bits in the first byte of
            // the record's Url.
            Assert.Equal(2, app.Entry(name).flag & 2);
            Assert.Equal(2, app.OnDevice(p).Url[0] & 2);
            Assert.Contains(app.Ui(() => mf.FavoritesInfo.ToList()), x => x.account == name);
            app.Ui(() => Reflect.Call(mf, "Favorites_Click", null, EventArgs.Empty));
            Assert.Contains(name, app.Rows());

            app.Select(name);
            app.Click(mf, "verifyAgainSwitch_Click");
            app.Idle();
            // Bit 0 of that byte is second verification, as in the entry's flag.
            Assert.Equal(1, app.OnDevice(p).Url[0] & 1);
            // Switching it off reads the password, which now needs the finger.
            app.Select(name);
            app.Click(mf, "verifyAgainSwitch_Click");
            app.Idle();
            Assert.Equal(0, app.OnDevice(p).Url[0] & 1);

            app.Select(name);
            app.Click(mf, "favoritesSwitch_Click");
            app.Idle();
            Assert.Equal(0, app.OnDevice(p).Url[0] & 2);
            Assert.DoesNotContain(app.Ui(() => mf.FavoritesInfo.ToList()), x => x.account == name);

            // Taken out of the favourites view there, the last favourite leaves it empty: edit
            // then opens no dialog and takes its waiting panel down again.
            app.Select(name);
            // Made a favourite again. Favourites are then switched off from the favourites view
            // until none are left, which also takes any left by other tests.
            app.Click(mf, "favoritesSwitch_Click");
            app.Idle();
            // At most five rounds. The assert after the loop fails if favourites remain.
            for (int i = 0; i < 5 && app.Ui(() => mf.FavoritesInfo.Count) > 0; i++)
            {
                app.Select(app.Ui(() => mf.FavoritesInfo[0].account), "Favorites_Click");
                app.Click(mf, "favoritesSwitch_Click");
                app.Idle();
            }
            Assert.Empty(app.Ui(() => mf.FavoritesInfo.ToList()));
            app.Click(mf, "edit_Click");
            app.Idle();
            Assert.False(app.Ui(() => mf.glassBack.Visible));
        }

        [Fact]
        public void Deleting_one_entry_and_then_two_removes_exactly_those()
        {
            string tag = Name("del");
            // Four sites, A to D, so both deletes can be checked against neighbours that stay.
            PassWordLibInfo[] e = new[] { "A", "B", "C", "D" }.Select(s => app.AddSite(tag + s, "https://" + s + ".example/", s, "pw" + s)).ToArray();
            app.Select(tag + "B");
            app.Click(mf, "Delete1_Click");
            LibraryApp.Until(() => app.Message() != null, "the delete question");
            app.Click(mf, "Yes_Click");
            app.Idle();
            Assert.Null(app.Entry(tag + "B"));
            Assert.Null(app.OnDevice(e[1]));

            // With B gone, A and D are selected straight in the list view so that two rows are
            // deleted at once.
            app.Ui(() =>
            {
                foreach (ListViewItem i in mf.infoList.Items)
                    i.Selected = i.Text == tag + "A" || i.Text == tag + "D";
            });
            app.Click(mf, "Delete1_Click");
            LibraryApp.Until(() => app.Message() != null, "the delete question");
            app.Click(mf, "Yes_Click");
            app.Idle();
            Assert.Null(app.Entry(tag + "A"));
            Assert.Null(app.Entry(tag + "D"));
            Assert.NotNull(app.Entry(tag + "C"));
            Assert.Null(app.OnDevice(e[0]));
            Assert.Null(app.OnDevice(e[3]));
            // C's record is untouched and still holds pwC.
            Assert.Equal("pwC", app.OnDevice(e[2]).Password);
            // After deletes from the start and the end, the rows and WebInfo still match one for
            // one.
            Assert.Equal(app.Ui(() => mf.WebInfo.Select(p => p.account).ToArray()), app.Rows());
            Assert.DoesNotContain(Util.GetUserData("UserData.dat", false), x => x.account == tag + "A" || x.account == tag + "D");
        }

        [Fact]
        public void Deleting_an_entry_found_by_a_search_removes_that_entry_alone()
        {
            string tag = Name("sdel");
            PassWordLibInfo[] e = new[] { "X", "Y" }.Select(s => app.AddSite(tag + s, "https://" + s + ".example/", s, "pw" + s)).ToArray();
            // Device records, WebInfo entries and saved entries are counted before the delete.
            // Each count must then drop by exactly one.
            int records = app.Dev.Device.Records.Count, entries = app.Ui(() => mf.WebInfo.Count), saved = Util.GetUserData("UserData.dat", false).Count;
            app.Ui(() => Reflect.Call(mf, "siteInfo_Click", null, EventArgs.Empty));
            app.Search(tag);
            Assert.Equal(new[] { tag + "X", tag + "Y" }, app.Rows());
            // The first search row is X, not the first entry of WebInfo, so the delete must remove
            // X alone.
            app.ClickFirstRow();
            app.Click(mf, "Delete1_Click");
            LibraryApp.Until(() => app.Message() != null, "the delete question");
            app.Click(mf, "Yes_Click");
            app.Idle();
            Assert.Equal(new[] { tag + "Y" }, app.Rows());
            // Y is now the first row, and its details show, so the search list dropped X in step.
            app.ClickFirstRow();
            Assert.Equal(new[] { tag + "Y", "https://Y.example/", "Y" }, app.Ui(() => new[] { mf.showAccount.Text, mf.showUrl.Text, mf.showUsername.Text }));
            // Leaves the search before the full list and the saved data are checked.
            app.Search("");
            Assert.Null(app.OnDevice(e[0]));
            Assert.Equal("pwY", app.OnDevice(e[1]).Password);
            Assert.Equal(records - 1, app.Dev.Device.Records.Count);
            Assert.Equal(new[] { tag + "Y" }, app.Ui(() => mf.WebInfo.Select(p => p.account).Where(a => a.StartsWith(tag)).ToArray()));
            Assert.Equal(entries - 1, app.Ui(() => mf.WebInfo.Count));
            Assert.Equal(app.Ui(() => mf.WebInfo.Select(p => p.account).ToArray()), app.Rows());
            List<PassWordLibInfo> file = Util.GetUserData("UserData.dat", false);
            Assert.Equal(saved - 1, file.Count);
            Assert.Equal(new[] { tag + "Y" }, file.Select(p => p.account).Where(a => a.StartsWith(tag)).ToArray());
        }

        [Fact]
        public void Opening_a_site_hands_url_and_user_to_the_browser()
        {
            string name = Name("open");
            app.AddSite(name, "https://open.example/in", "opener", "openpw");
            // Writes a script named IEXPLORE.EXE into bin under the working directory. The script
            // runs the real program found on PATH and sends its output to out.txt. Putting bin
            // first on PATH makes Run_Click start the script.
            string dir = Path.Combine(Environment.CurrentDirectory, "bin");
            Directory.CreateDirectory(dir);
            // PATH is split on ':', and First throws if no directory holds IEXPLORE.EXE.
            string real = Environment.GetEnvironmentVariable("PATH").Split(':').Select(d => Path.Combine(d, "IEXPLORE.EXE")).First(File.Exists);
            string output = Path.Combine(dir, "out.txt");
            File.WriteAllText(Path.Combine(dir, "IEXPLORE.EXE"), "#!/bin/sh\n\"" + real + "\" \"$@\" > \"" + output + "\"\n");
            // chmod +x makes the script runnable. WaitForExit lets that finish before PATH is
            // changed.
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(dir, "IEXPLORE.EXE") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                app.Select(name);
                app.Click(mf, "Run_Click");
                // Waits until the output holds "user=". The finally block restores PATH even if
                // the wait times out.
                LibraryApp.Until(() => File.Exists(output) && File.ReadAllText(output).Contains("user="), "the browser");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            string said = File.ReadAllText(output);
            // The program must have received both the site's url and its username.
            Assert.Contains("url=https://open.example/in", said);
            Assert.Contains("user=opener", said);
        }
    }
}
