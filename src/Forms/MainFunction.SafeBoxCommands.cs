using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using NoPass.shadow;

using NoPass.Utils;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Json;
using System.Diagnostics;
using NoPass.Observer;

namespace NoPass.Forms
{
    /// <summary>
    /// 应用管理页面
    /// </summary>
    public partial class MainFunction : SkinMain,ComObserver,TransObserver  
    {


        /// <summary>
        /// 删除选中的文件夹
        /// </summary>
        private void folder_Delete()
        {
            //如果有选中的文件夹，则删除选中项文件夹
            if (selectFolderName.Count != 0)
            {
                // Each selected name is compared with every entry control; on a match the control
                // is removed and filepath + name is deleted with the recursive flag, so the
                // folder's files and subfolders go too.
                foreach (string filePath in selectFolderName)
                {
                    foreach (Control control in folderContainer.Controls)
                    {
                        if (filePath.Equals(control.Controls[0].Text))
                        {
                            folderContainer.Controls.Remove(control);
                            // filepath is joined to the name by plain concatenation, so it must
                            // already end with a separator; e.g. filepath "C:\box\" and name "a"
                            // give "C:\box\a".
                            System.IO.Directory.Delete(filepath + filePath, true);

                        }
                    }
                }
                // The list is cleared after the loop, so the next delete uses the right-clicked
                // folder unless a new multi-selection has been made.
                selectFolderName.Clear();
            }
            else
            {
                //删除右键点击的文件夹
                if (folderName != "")
                {
                    // i counts the controls passed so the matching entry can be removed by
                    // position; the break right after RemoveAt stops the enumeration once the
                    // collection has changed.
                    int i = 0;
                    foreach (Control control in folderContainer.Controls)
                    {
                        // The right-clicked entry is found by reference through folderPanel, while
                        // folderName supplies the directory that is deleted.
                        if (folderPanel.Equals(control))
                        {
                            System.IO.Directory.Delete(filepath + folderName, true);
                            folderContainer.Controls.RemoveAt(i);
                            break;
                        }
                        i++;
                    }
                }
            }

        }

        /// <summary>
        /// Nothing is deleted in this handler; it stores 18 in WarningWindowClickFlag and opens the
        /// confirmation warning owned by this form.
        /// </summary>
        private void deleteFolder_Click(object sender, EventArgs e)
        {

            WarningWindowClickFlag = 18;
            WarningWindow.Instance().ShowWarning("是否删除选中项?", 2, this, 0);
        }

        /// <summary>
        /// 删除选中的文件
        /// </summary>
        private void file_Delete()
        {

            //如果有多选的文件，则删除选中的文件
            int i = 0;
            // A multi-selection takes priority: while multipleSelectFileName has entries, the
            // right-clicked encFileName is ignored.
            if (multipleSelectFileName.Count != 0)
            {
                foreach (string filePath in multipleSelectFileName)
                {
                    // i is reset for each name because each search starts again from the first
                    // control.
                    i = 0;
                    foreach (Control control in folderContainer.Controls)
                    {

                        if (filePath.Equals(control.Controls[0].Text))
                        {
                            // The encrypted file on disk, its stored data via Util.DeleteFileData
                            // and its control are removed in that order, and the break ends the
                            // search for this name.
                            System.IO.File.Delete(filepath + filePath);
                            //删除文件存储信息
                            Util.DeleteFileData(filePath);
                            folderContainer.Controls.RemoveAt(i);
                            break;
                        }

                        i++;
                    }
                }
                multipleSelectFileName.Clear();
            }
            else if (encFileName != "")
            {
                //删除右键选中的的文件
                foreach (Control control in folderContainer.Controls)
                {
                    // folderPanel marks the right-clicked entry by reference and encFileName names
                    // the file behind it; i counts the controls passed so RemoveAt removes that
                    // same entry.
                    if (folderPanel.Equals(control))
                    {
                        System.IO.File.Delete(filepath + encFileName);
                        Util.DeleteFileData(encFileName);
                        folderContainer.Controls.RemoveAt(i);
                        break;
                    }

                    i++;
                }
            }

            // Both branches end here, so the click count is reset and the multi-selection is empty
            // after every call, even when no entry matched.
            clickCount = 0;
            multipleSelectFileName.Clear();
        }

        /// <summary>
        /// Uses Fenvolin_HTBOTTOMRIGHT as the flag; the Delete key in
        /// folderContainer_PreviewKeyDown stores the same value and opens the same warning text.
        /// </summary>
        private void fileDelet_Click(object sender, EventArgs e)
        {
            WarningWindowClickFlag = Fenvolin_HTBOTTOMRIGHT;
            WarningWindow.Instance().ShowWarning("是否删除选中项？", 2, this, 0);


        }

        /// <summary>
        /// Encrypts a file dropped on the panel into filepath, adds its "enc"-prefixed name and
        /// icon to the list chosen by selectFileType, redraws the entries in the current layout,
        /// saves where the file came from and then deletes the source file.
        /// </summary>
        private void folderContainer_DragDrop(object sender, DragEventArgs e)
        {
            string targetPath = "";
            List<string> list = new List<string>();
            ImageList imgList = new ImageList();
            // Only element 0 of the FileDrop array is read, so when several items are dropped at
            // once the others are ignored.
            string br = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
            // DirectoryInfo is used here on the dropped path only for its Name and FullName
            // strings.
            DirectoryInfo floder3 = new DirectoryInfo(br);
            Icon fileIcon = null;
            //加密时将文件存入相应的数组中
            if (selectFileType == 0)
            {
                // Encrypt here and Decrypt in recover_File are given the identical literal key
                // string, so the two must be changed together.
                Encrypt(br, "1234567812345678", filepath);
                fileIcon = Util.GetFileIcon(targetPath + "enc" + floder3.FullName);
                // The "enc" prefix on the stored name is what other handlers use, via
                // Contains("enc"), to tell files from folders, and what recover_File matches
                // against "enc" + record.filename.
                mypicname.Add("enc" + floder3.Name);
                // list and imgList now refer to the chosen name list and image list, so the
                // display call below includes the new entry; for a selectFileType outside 0 to 2
                // they stay a new empty list and a new ImageList.
                list = mypicname;
                imgList = this.MyPicImageList;
                MyPicImageList.Images.Add(fileIcon);
            }
            else if (selectFileType == 1)
            {
                Encrypt(br, "1234567812345678", filepath);
                fileIcon = Util.GetFileIcon(targetPath + "enc" + floder3.FullName);
                myvideoname.Add("enc" + floder3.Name);
                list = myvideoname;
                imgList = this.MyVideoImageList;
                MyVideoImageList.Images.Add(fileIcon);

            }
            else if (selectFileType == 2)
            {
                Encrypt(br, "1234567812345678", filepath);
                fileIcon = Util.GetFileIcon(targetPath + "enc" + floder3.FullName);
                mydocname.Add("enc" + floder3.Name);
                list = mydocname;
                imgList = this.MyDocImageList;
                MyDocImageList.Images.Add(fileIcon);
            }

            //加密好的文件在文件容器中显示
            if (isBigPicSelect)
            {
                // isBigPicSelect picks between the two display routines; both receive the same
                // name list and image list.
                AddItemToEncFileContainer(list, imgList);
            }
            else
            {
                fileItem(list, imgList);
            }

            //记录拖入进来的文件路径信息
            Util.FilePathSave(floder3.FullName.Substring(0, floder3.FullName.Length - floder3.Name.Length), floder3.Name);

            // Before this line the source folder and name were saved, the folder taken as FullName
            // minus Name so it keeps its trailing separator, e.g. "C:\in\a.jpg" gives "C:\in\" and
            // "a.jpg"; the source file is then deleted from that folder, and recover_File later
            // uses the saved folder to restore it.
            System.IO.File.Delete(floder3.FullName);
        }




        /// <summary>
        /// Only file drops are accepted, and they show the Move effect, which matches DragDrop
        /// deleting the source file after encrypting it.
        /// </summary>
        private void folderContainer_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// 文件恢复
        /// </summary>
        private void recover_File()
        {


            //文件解密恢复
            string foldpath = "";
            // Records are read from FilePath.dat under safeBoxBackupPath, one JSON RecordPath per
            // line, each giving an original folder and file name.
            List<RecordPath> list = new List<RecordPath>();

            string backupFilePath = safeBoxBackupPath + "FilePath.dat";

            int i = 0;
            //读取文件路径记录
            if (File.Exists(backupFilePath))
            {
                // A file that exists but is empty ends the method early; when the file is missing
                // the list stays empty and the loop below does nothing.
                string[] jsonStrs = File.ReadAllLines(backupFilePath);
                if (jsonStrs.Length <= 0)
                {
                    return;
                }
                foreach (string str in jsonStrs)
                {
                    list.Add(JsonConvert<RecordPath>.JsonToObject(str));
                }

            }

            // Each record is checked against the selection; a file is restored only if a record's
            // filename equals its name without the prefix, e.g. record.filename "a.jpg" matches
            // the entry "enca.jpg".
            foreach (RecordPath record in list)
            {
                //恢复选中的文件
                if (multipleSelect)
                {
                    // i is reset for each record; it counts the controls passed during the search
                    // so RemoveAt removes the restored entry.
                    i = 0;
                    foreach (string file in multipleSelectFileName)
                    {
                        if (file == "enc" + record.filename)
                        {
                            // The original folder is created again when it no longer exists, so
                            // Decrypt has a target folder to write into.
                            if (!Directory.Exists(record.path))
                            {
                                DirectoryInfo tmpPath = new DirectoryInfo(record.path);
                                tmpPath.Create();
                            }
                            // All three type branches build the same path, filepath + name.
                            if (selectFileType == 0)
                            {
                                foldpath = filepath + file;
                            }
                            else if (selectFileType == 1)
                            {
                                foldpath = filepath + file;
                            }
                            else if (selectFileType == 2)
                            {
                                foldpath = filepath + file;
                            }
                            // Decrypt writes into the recorded original folder, and only after it
                            // returns are the encrypted copy and its stored data deleted.
                            Decrypt(foldpath, "1234567812345678", record.path);
                            System.IO.File.Delete(foldpath);
                            Util.DeleteFileData(file);
                            //将选中的文件显示移除
                            foreach (Control control in folderContainer.Controls)
                            {
                                if (file.Equals(control.Controls[0].Text))
                                {
                                    folderContainer.Controls.RemoveAt(i);
                                    break;
                                }
                                i++;
                            }
                        }
                    }
                }
                else
                {
                    // Without a multi-selection, the right-clicked entry's first child text is
                    // compared with each record; on a match the entry is restored and its control
                    // removed by reference, so no index is needed.
                    if (folderPanel.Controls[0].Text == "enc" + record.filename)
                    {
                        if (!Directory.Exists(record.path))
                        {
                            DirectoryInfo tmpPath = new DirectoryInfo(record.path);
                            tmpPath.Create();
                        }
                        if (selectFileType == 0)
                        {
                            foldpath = filepath + folderPanel.Controls[0].Text;
                        }
                        else if (selectFileType == 1)
                        {
                            foldpath = filepath + folderPanel.Controls[0].Text;
                        }
                        else if (selectFileType == 2)
                        {
                            foldpath = filepath + folderPanel.Controls[0].Text;
                        }
                        Decrypt(foldpath, "1234567812345678", record.path);
                        System.IO.File.Delete(foldpath);
                        Util.DeleteFileData(folderPanel.Controls[0].Text);
                        folderContainer.Controls.Remove(folderPanel);
                    }
                }
            }
        }


        /// <summary>
        /// Nothing is restored in this handler; it stores 19 in WarningWindowClickFlag and opens
        /// the confirmation warning.
        /// </summary>
        private void recoverFile_Click(object sender, EventArgs e)
        {
            WarningWindowClickFlag = 19;
            WarningWindow.Instance().ShowWarning("是否恢复文件？", 2, this, 0);
        }

        private void showUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // While the password is still shown masked, Run_Click is called instead and no URL is
            // opened.
            if (showPassword.Text == "●●●●●●●●")
            {
                Run_Click(sender, e);
                return;
            }
            // The text is prefixed with its own length; e.g. user "bob" and password "x1" give
            // "UserName:bobPassWord:x1", 23 characters, written as "23UserName:bobPassWord:x1".
            string pwd = "UserName:" + showUsername.Text + "PassWord:" + showPassword.Text;
            Util.WriteDataToShare(pwd.Length + pwd);
            // When an iexplore process is already running, the URL is passed straight to
            // Process.Start; otherwise IEXPLORE.EXE is started with the URL as its argument.
            Process[] p = Process.GetProcessesByName("iexplore");
            if (p.Length > 0)
            {

                Process.Start(selectItemUrl);
            }
            else
            {

                Process.Start("IEXPLORE.EXE", selectItemUrl);
            }
        }


        /// <summary>
        /// 列表排序
        /// </summary>
        /// <param name="infoType"></param>
        private void listSort(byte infoType)
        {

            // infoType selects the list: 0 WebInfo, 1 APPInfo, 2 ImportantInfo and any other value
            // FavoritesInfo; sortStyle 1 sorts ascending and 2 descending by the key chosen by
            // column, and each list is replaced with a new sorted list from ToList.
            if (infoType == 0)
            {
                // A column or sortStyle of 255 means no sort is set, and the list is left
                // unchanged.
                if (column != 255 && sortStyle != 255)
                {
                    if (sortStyle == 1)
                    {
                        if (column == 0)
                        {
                            WebInfo = WebInfo.OrderBy(s => s.account).ToList();
                        }
                        else if (column == 1)
                        {
                            WebInfo = WebInfo.OrderBy(s => s.url).ToList();
                        }
                        else if (column == 2)
                        {
                            WebInfo = WebInfo.OrderBy(s => s.filename).ToList();
                        }
                    }
                    else if (sortStyle == 2)
                    {
                        // In the web list only the descending case also requires
                        // Instance().infotype to be WebInfo; the ascending case does not check it.
                        if (Instance().infotype == (byte)InfoType.WebInfo)
                        {
                            if (column == 0)
                            {
                                WebInfo = WebInfo.OrderByDescending(s => s.account).ToList();
                            }
                            else if (column == 1)
                            {
                                WebInfo = WebInfo.OrderByDescending(s => s.url).ToList();
                            }
                            else if (column == 2)
                            {
                                Instance().WebInfo = Instance().WebInfo.OrderByDescending(s => s.filename).ToList();
                            }
                        }

                    }
                }
            }
            else if (infoType == 1)
            {
                if (column != 255 && sortStyle != 255)
                {
                    if (sortStyle == 1)
                    {
                        if (column == 0)
                        {
                            APPInfo = APPInfo.OrderBy(s => s.account).ToList();
                        }
                        else if (column == 1)
                        {
                            APPInfo = APPInfo.OrderBy(s => s.username).ToList();
                        }
                    }
                    else if (sortStyle == 2)
                    {
                        if (column == 0)
                        {
                            Instance().APPInfo = Instance().APPInfo.OrderByDescending(s => s.account).ToList();
                        }
                        else if (column == 1)
                        {
                            APPInfo = APPInfo.OrderByDescending(s => s.username).ToList();
                        }
                    }
                }

            }
            else if (infoType == 2)
            {
                // ImportantInfo always sorts by account whatever the column is, as long as neither
                // value is 255.
                if (column != 255 && sortStyle != 255)
                {
                    if (sortStyle == 1)
                    {

                        ImportantInfo = ImportantInfo.OrderBy(s => s.account).ToList();

                    }
                    else if (sortStyle == 2)
                    {
                        ImportantInfo = ImportantInfo.OrderByDescending(s => s.account).ToList();
                    }
                }
            }
            else
            {
                // The favorites branch checks only column against 255; column 1 sorts by
                // custominfo2 and any sortStyle other than 1 or 2 leaves the list as it is.
                if (column != 255)
                {
                    if (sortStyle == 1)
                    {
                        if (column == 0)
                        {
                            Instance().FavoritesInfo = Instance().FavoritesInfo.OrderBy(s => s.account).ToList();
                        }
                        else if (column == 1)
                        {
                            Instance().FavoritesInfo = Instance().FavoritesInfo.OrderBy(s => s.custominfo2).ToList();
                        }

                    }
                    else if (sortStyle == 2)
                    {
                        if (column == 0)
                        {
                            Instance().FavoritesInfo = Instance().FavoritesInfo.OrderByDescending(s => s.account).ToList();
                        }
                        else if (column == 1)
                        {
                            Instance().FavoritesInfo = Instance().FavoritesInfo.OrderByDescending(s => s.custominfo2).ToList();
                        }

                    }
                }
            }

        }


        private void toolStripTextBox1_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The link is underlined while the mouse is over it and set to never underline when the
        /// mouse leaves.
        /// </summary>
        private void switchDevice_MouseMove(object sender, MouseEventArgs e)
        {
            switchDevice.LinkBehavior = LinkBehavior.SystemDefault;
        }

        private void switchDevice_MouseLeave(object sender, EventArgs e)
        {
            switchDevice.LinkBehavior = LinkBehavior.NeverUnderline;
        }

        private void switchDevice_Click(object sender, EventArgs e)
        {
            // Nothing is switched in this handler; it stores 16 in WarningWindowClickFlag and asks
            // for confirmation.
            WarningWindowClickFlag = 16;
            WarningWindow.Instance().ShowWarning("是否切换？", 2, this, 0);
        }

        private void copyUrl_MouseMove(object sender, MouseEventArgs e)
        {
            // A one-pixel border is drawn straight onto the control through CreateGraphics,
            // DimGray on hover and White on leave to cover it again; it is not kept, so the next
            // repaint of the control clears it.
            Graphics g = ((Control)sender).CreateGraphics();
            Rectangle rt = new Rectangle();
            // Width and height are reduced by 1 because DrawRectangle covers width + 1 pixels, so
            // a 50-pixel-wide control gets a rectangle of width 49 that ends on its last pixel
            // column.
            rt.Width = ((Control)sender).Width - 1;
            rt.Height = ((Control)sender).Height - 1;
            g.DrawRectangle(new Pen(new SolidBrush(Color.DimGray)), rt);
        }

        private void copyUrl_MouseLeave(object sender, EventArgs e)
        {
            Graphics g = ((Control)sender).CreateGraphics();
            Rectangle rt = new Rectangle();
            rt.Width = ((Control)sender).Width - 1;
            rt.Height = ((Control)sender).Height - 1;
            g.DrawRectangle(new Pen(new SolidBrush(Color.White)), rt);
        }

        private void folderContainer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            switch (e.KeyCode)
            {

                // Ctrl+A marks every entry gray and adds names containing "enc" to the file
                // selection and other non-empty names to the folder selection; the first control,
                // which paste rebuilds as folderContainerTitle, is then painted white again.
                case Keys.A:
                    if (e.Control)
                    {
                        //将显示的都点击
                        foreach (Control control in folderContainer.Controls)
                        {
                            control.BackColor = Color.Gainsboro;
                            if (control.Controls[0].Text.Contains("enc"))
                            {
                                multipleSelectFileName.Add(control.Controls[0].Text);
                            }
                            else if (control.Controls[0].Text != "")
                            {
                                selectFolderName.Add(control.Controls[0].Text);
                            }
                        }
                        folderContainer.Controls[0].BackColor = Color.White;
                    }
                    break;
                case Keys.X:
                    //剪切全部选中项
                    if (e.Control)
                    {
                        cutFile_Click(null, null);
                        cutFolder_Click(null, null);
                    }
                    break;
                case Keys.Delete:
                    //删除 全部 选中项
                    if (!e.Control)
                    {
                        WarningWindowClickFlag = Fenvolin_HTBOTTOMRIGHT;
                        WarningWindow.Instance().ShowWarning("是否删除选中项？", 2, this, 0);
                    }
                    break;

            }
        }

        private void infoList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The detail panel is hidden when nothing is selected, and infoList_Click runs only
            // while deleteSelectCount is 0.
            if (infoList.SelectedIndices == null || infoList.SelectedIndices.Count <= 0)
            {
                showPanel.Visible = false;
            }
            if (deleteSelectCount == 0)
            {
                infoList_Click(null, null);

            }
        }




        private void toolStripButton3_Click(object sender, EventArgs e)
        {




        }



        private void FileRecover_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// 剪贴文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cutFile_Click(object sender, EventArgs e)
        {

            //每次剪裁时清空选中文件集合
            selectFileNameList.Clear();

            //根据选中的文件个数，判断剪切单个文件或者是多个文件
            if (multipleSelectFileName.Count != 0)
            {
                // The names are copied into selectFileNameList, so later changes to
                // multipleSelectFileName do not change what paste moves.
                isCutFile = true;

                //记录源文件
                sourceFilePath = filepath;
                selectFileNameList.Clear();
                foreach (string filename in multipleSelectFileName)
                {
                    selectFileNameList.Add(filename);
                }

                //选中剪裁文件的背景显示
                foreach (string file in selectFileNameList)
                {
                    foreach (Control control in folderContainer.Controls)
                    {
                        if (file.Equals(control.Controls[0].Text))
                        {
                            control.BackColor = Color.Gainsboro;
                        }
                    }
                }

            }
            else if (folderPanel.Controls[0].Text.Contains("enc"))
            {
                // Without a multi-selection, only a right-clicked entry whose text contains "enc"
                // is cut; if neither case applies, isCutFile keeps its earlier value.
                isCutFile = true;
                encFileName = folderPanel.Controls[0].Text;

                // cutFile_Click and cutFolder_Click both write sourceFilePath, and both set it to
                // the current filepath, so paste moves from the folder that was open when the cut
                // was made.
                sourceFilePath = filepath;
                folderPanel.BackColor = Color.Gainsboro;
            }
        }

        /// <summary>
        /// Pastes any cut files into the current filepath and then always calls pasteFolder_Click,
        /// so one Paste also moves any cut folders.
        /// </summary>
        private void paste_Click(object sender, EventArgs e)
        {
            //如果剪裁过文件或者文件夹，则执行有效的粘贴命令
            if (isCutFile)
            {

                if (selectFileNameList.Count != 0)
                {
                    foreach (string fileName in selectFileNameList)
                    {
                        // Directory.Move is used for files as well; each name keeps its name and
                        // only its parent folder changes.
                        System.IO.Directory.Move(sourceFilePath + fileName, filepath + fileName);
                    }
                    // After moving, the container is cleared, the title is added back first, and
                    // the entries are rebuilt from the picture folder and picture lists in the
                    // layout chosen by isBigPicSelect.
                    folderContainer.Controls.Clear();
                    folderContainer.Controls.Add(folderContainerTitle);
                    if (isBigPicSelect)
                    {
                        getPicDir();
                        AddDir(picChildDir);
                        AddItemsToEncFileContainer(mypicname, this.MyPicImageList);

                    }
                    else
                    {
                        getPicDir();
                        folderItems(picChildDir);
                        fileItems(myPic, this.MyPicImageList);

                    }
                    selectFileNameList.Clear();

                }
                else
                {
                    System.IO.Directory.Move(sourceFilePath + encFileName, filepath + encFileName);
                    folderContainer.Controls.Clear();
                    folderContainer.Controls.Add(folderContainerTitle);

                    if (isBigPicSelect)
                    {
                        getPicDir();
                        AddDir(picChildDir);
                        AddItemsToEncFileContainer(mypicname, this.MyPicImageList);
                    }
                    else
                    {
                        getPicDir();
                        folderItems(picChildDir);
                        fileItems(myPic, this.MyPicImageList);
                    }
                }
                // Resetting the flag means a second Paste moves nothing until a new cut is made.
                isCutFile = false;
            }


            pasteFolder_Click(null, null);
        }

        private void deleteEncFile_Opening(object sender, CancelEventArgs e)
        {
        }

        private void cut_Click(object sender, EventArgs e)
        {
            // Folders are cut first, then files; each handler checks its own selection and the
            // right-clicked entry.
            cutFolder_Click(null, null);
            cutFile_Click(null, null);
        }

        private void cutFolder_Click(object sender, EventArgs e)
        {
            // Mirrors cutFile_Click for folders: the selected folder names are copied into
            // multipleSelectFolderName, or, without a selection, a right-clicked entry without
            // "enc" is cut as cutFolderName.
            multipleSelectFolderName.Clear();
            //根据选中的文件夹个数，判断剪切单个文件夹或者是多个文件夹
            if (selectFolderName.Count != 0)
            {
                //保存选中的文件夹
                foreach (string folderName in selectFolderName)
                {
                    multipleSelectFolderName.Add(folderName);
                }
                isCutFolder = true;

                //记录源文件夹
                sourceFilePath = filepath;


                //剪裁文件背景显示
                foreach (string folder in multipleSelectFolderName)
                {
                    foreach (Control control in folderContainer.Controls)
                    {
                        if (folder.Equals(control.Controls[0].Text))
                        {
                            control.BackColor = Color.Gainsboro;
                        }
                    }
                }

            }
            else if (!folderPanel.Controls[0].Text.Contains("enc"))
            {
                isCutFolder = true;
                cutFolderName = folderPanel.Controls[0].Text;
                sourceFilePath = filepath;
                folderPanel.BackColor = Color.Gainsboro;
            }
        }

        private void pasteFolder_Click(object sender, EventArgs e)
        {
            //如果剪裁过文件或者文件夹，则执行有效的粘贴命令
            if (isCutFolder)
            {
                // Moves the cut folders from sourceFilePath into the current filepath under their
                // own names, rebuilds the container the same way paste_Click does and clears
                // isCutFolder.
                if (multipleSelectFolderName.Count != 0)
                {
                    foreach (string folderName in multipleSelectFolderName)
                    {
                        System.IO.Directory.Move(sourceFilePath + folderName, filepath + folderName);
                    }
                    folderContainer.Controls.Clear();
                    folderContainer.Controls.Add(folderContainerTitle);
                    if (isBigPicSelect)
                    {

                        getPicDir();
                        AddDir(picChildDir);
                        AddItemsToEncFileContainer(mypicname, this.MyPicImageList);
                    }
                    else
                    {
                        getPicDir();
                        folderItems(picChildDir);
                        fileItems(myPic, MyPicImageList);

                    }
                }
                else
                {
                    System.IO.Directory.Move(sourceFilePath + cutFolderName, filepath + cutFolderName);
                    folderContainer.Controls.Clear();
                    folderContainer.Controls.Add(folderContainerTitle);
                    if (isBigPicSelect)
                    {
                        getPicDir();
                        AddDir(picChildDir);
                        AddItemsToEncFileContainer(mypicname, this.MyPicImageList);

                    }
                    else
                    {
                        getPicDir();
                        folderItems(picChildDir);
                        fileItems(myPic, this.MyPicImageList);

                    }

                }
                isCutFolder = false;
            }
        }

        private void deleteFile_Click(object sender, EventArgs e)
        {
        }

        private void maxPic_Click(object sender, EventArgs e)
        {
            //改变窗口大小
            if (this.WindowState != FormWindowState.Maximized)
            {
                // MaximumSize is set to the primary screen's working area before maximizing, so
                // the maximized window is limited to that area, which leaves out the taskbar.
                this.MaximumSize = new System.Drawing.Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        private void lockSoftware_Paint(object sender, PaintEventArgs e)
        {
            // Fills a band 150 pixels high with FormConstUtil.gray, using the form's width rather
            // than the sender's.
            e.Graphics.FillRectangle(new SolidBrush(FormConstUtil.gray), 0, 0, this.Width, 150);
        }

        private void setting_Click(object sender, EventArgs e)
        {


            // isClick stops lockForm_MouseLeave from restoring the normal color while the menu is
            // open; contextMenuStrip6_Closed sets it back to false.
            isClick = true;
            Label tempLabel = sender as Label;
            tempLabel.BackColor = titleClickBackColor;
            // The label position is made relative to the screen by adding the form's Left and Top;
            // e.g. a label at (100, 10) on a form at (200, 300) opens the menu at (302, 385).
            Point p = new Point(tempLabel.Left + Left + 2, tempLabel.Top + Top + 75);

            contextMenuStrip7.Show(p);
        }


        private void lockForm_MouseMove(object sender, MouseEventArgs e)
        {
            ((Control)sender).BackColor = FormConstUtil.lightBlue;
        }

        private void lockForm_MouseLeave(object sender, EventArgs e)
        {

            // The hover color is restored on leave only when no title menu is open.
            if (!isClick)
            {
                ((Control)sender).BackColor = FormConstUtil.inBlue;
            }
        }

        private void showPanel_Paint(object sender, PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            // Only the top 46 pixels of showPanel are filled with gray, as a header band.
            Rectangle rt = new Rectangle(0, 0, showPanel.Width, 46);

            g.FillRectangle(new SolidBrush(FormConstUtil.gray), rt);

        }

        private void showPanel_Paint_1(object sender, PaintEventArgs e)
        {

        }

        private void lockForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The image is drawn at x 40 with Fenvolin_HTTOPRIGHT as its y coordinate.
            g.DrawImage(global::NoPass.Properties.Resources.lock_pic, new Point(40, Fenvolin_HTTOPRIGHT));

        }

        private void setting_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // setting and add draw their icons at x 23 with Fenvolin_HTTOPLEFT as their y
            // coordinate.
            g.DrawImage(global::NoPass.Properties.Resources.white_setting, new Point(23, Fenvolin_HTTOPLEFT));

        }

        private void add_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawImage(global::NoPass.Properties.Resources.white_add, new Point(23, Fenvolin_HTTOPLEFT));
        }

        private void contextMenuStrip6_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Closing the menu clears isClick and restores both title labels to the RGB color 53,
            // 87, 152.
            isClick = false;
            add.BackColor = Color.FromArgb(53, 87, 152);
            setting.BackColor = Color.FromArgb(53, 87, 152);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void LOCK_Paint(object sender, PaintEventArgs e)
        {
        }

        private void LOCK_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void LOCK_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 按住窗口空白区域可以拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lockSoftware_MouseDown(object sender, MouseEventArgs e)
        {

            // Mouse capture taken by the press is released before the system command is sent to
            // the form's own handle.
            Util.ReleaseCapture();
            Util.SendMessage(this.Handle, WM_SYSCOMMAND, 0xF012, 0);

        }
        /// <summary>
        /// 编辑图片和删除图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lowbarItem_MouseMove(object sender, MouseEventArgs e)
        {
            // Only the edit and delete images are swapped on hover and restored on leave; any
            // other sender is ignored.
            if (sender.Equals(edit))
            {
                edit.Image = NoPass.Properties.Resources.edit_mouseMove;
            }
            else if (sender.Equals(delete))
            {
                delete.Image = NoPass.Properties.Resources.delete_mouseMove;
            }
        }

        private void lowbarItem_MouseLeave(object sender, EventArgs e)
        {
            if (sender.Equals(edit))
            {
                edit.Image = NoPass.Properties.Resources.edit_mouseLeave;
            }
            else if (sender.Equals(delete))
            {
                delete.Image = NoPass.Properties.Resources.delete_mouseLeave;
            }
        }

        private void pictureBox6_Click(object sender, EventArgs e)
        {
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
        }

        private void notifyIcon2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // The tick fires only while the timer is enabled, so toggling Enabled turns it off and
            // the handler runs once per start.
            TopMost = false;
            timer2.Enabled = !timer2.Enabled;
        }
        private void DrawFPLine1()
        {
        }
    
    }

}
