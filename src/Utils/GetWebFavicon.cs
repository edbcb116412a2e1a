/*
 * Fetches a site's /favicon.ico and draws it onto the bundled background image. The result is
 * stored as a PNG-named file in a WebFavicon folder. Later calls for the same host load that
 * cached file instead of drawing again. The latest image is kept in a static field and returned.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace NoPass.Utils
{
    class GetWebFavicon
    {
        public static Bitmap bmp2;
        public static Bitmap webpicture;

        /// <summary>
        /// The icon is scaled into a rectangle half the background's width and height, placed 13
        /// pixels from the top-left; a 200×200 background gets a 100×100 icon at (13,13).
        /// </summary>
        public static Bitmap AddPhoneToPicture(Bitmap DevicePicture)
        {
            Bitmap Background;

            Background = new Bitmap(global::NoPass.Properties.Resources.Background); //背景圖是Background

            using (Graphics gfx = Graphics.FromImage(Background))
            {
                //固定DevicePicture大小
                Rectangle DestRect = new Rectangle();
                Size s = new Size(Background.Width / 2, Background.Height / 2);

                DestRect = new Rectangle(new Point(13, 13), s);

                //水印的位置與大小
        
                gfx.DrawImage(
                    DevicePicture,
                    DestRect, //將DestRect重新改大小
                    new Rectangle(0, 0, DevicePicture.Width, DevicePicture.Height), //來源
                    GraphicsUnit.Pixel);

                return Background;

            }
        }

        //get website image
        public static Bitmap GetFavicon(string url)
        {
            string saveName="";
            string[] scheme = url.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            scheme[0] = scheme[0] + "//" + scheme[1];
            string[] urlSplit = scheme[1].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            urlSplit[0] = urlSplit[0] + "." + urlSplit[1];

            HttpWebRequest wq = (HttpWebRequest)WebRequest.Create(scheme[0] + "/favicon.ico");
            wq.AllowAutoRedirect = true;

            try
            {
                var resp = (HttpWebResponse)wq.GetResponse();
                Image img;
                using (Stream s = resp.GetResponseStream())
                {
                    // The image is copied into a new Bitmap because Image.FromStream needs its
                    // stream to stay open for the image's lifetime.
                    using (Image tmp = Image.FromStream(s))
                        img = new Bitmap(tmp);
                }

                //create WebFavicon Dictionary
                if (!Directory.Exists("WebFavicon"))
                    Directory.CreateDirectory("WebFavicon");

                saveName = urlSplit[0] + ".png"; //要存檔名稱


                // When the file already exists nothing is drawn, and the cached file is loaded instead.
                if (!File.Exists("WebFavicon/" + saveName))
                {
                    //mix image
                    webpicture = AddPhoneToPicture((Bitmap)img);

                    // The image is saved in the working directory, copied into WebFavicon, and
                    // then the working copy is deleted.
                    webpicture.Save(saveName);

                    // Copies file to another directory, without changing the original file. 
                    File.Copy(saveName, "WebFavicon/" + saveName);

                    // Deletes the original file. 
                    File.Delete(saveName);

                }
                else
                {
                    // The image is copied because a Bitmap loaded from a file keeps that file
                    // locked until it is disposed.
                    using (Bitmap cached = new Bitmap("WebFavicon/" + saveName))
                        webpicture = new Bitmap(cached);
                }
            }
            catch (WebException)
            {
            }

            return webpicture;

        }//end GetFavicon
    }
}
