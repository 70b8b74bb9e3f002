/*
 * Checks the server for a newer desktop version and downloads its setup file. CheckNewestVersion
 * must run first, because it stores the server reply that NewestVersion and
 * DownloadNewestSetupFileAsync read. It returns whether that version is above the running
 * assembly's version. DownloadNewestSetupFileAsync streams the file into the TEMP folder, raising
 * OnDownloadingHandle after each read. On failure it raises OnDownloadErrorHandle and returns an
 * empty string instead of throwing.
 */
using Dravinex.Scaner.Desktop.Api;
using Dravinex.Scaner.Models;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace Dravinex.Scaner
{
    /// <summary>
    /// 升级
    /// </summary>
    public class UpgradeInstaller
    {
        private Version version;
        private DesktopVersionResult desktopVersion;

        private Version localVersion;
        public event Action<DownloadingPercent> OnDownloadingHandle;
        public event Action<Exception> OnDownloadErrorHandle;
        /// <summary>
        /// 构造函数
        /// </summary>
        public UpgradeInstaller()
        {
            localVersion = Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// 比较文件版本
        /// </summary>
        /// <param name="fragment">版本片段</param>
        /// <returns>是否需要更新</returns>
        public bool Compare(VersionFragment fragment)
        {
            if (NewestVersion <= CurrentVersion)
                return false;

            uint ret = 0;
            if ((fragment & VersionFragment.Major) == VersionFragment.Major && NewestVersion.Major > CurrentVersion.Major)
                ret |= 8;
            if ((fragment & VersionFragment.Minor) == VersionFragment.Minor && NewestVersion.Minor > CurrentVersion.Minor)
                ret |= 4;
            if ((fragment & VersionFragment.Build) == VersionFragment.Build && NewestVersion.Build > CurrentVersion.Build)
                ret |= 2;
            if ((fragment & VersionFragment.Revision) == VersionFragment.Revision && NewestVersion.Revision > CurrentVersion.Revision)
                ret |= 1;

            return ret != 0;
        }

        #region Properties
        /// <summary>
        /// 当前版本
        /// </summary>
        public Version CurrentVersion
        {
            get { return localVersion; }
        }

        /// <summary>
        /// 最新版本
        /// </summary>
        public Version NewestVersion
        {
            get
            {
                // The stored reply is parsed again on every read. Before CheckNewestVersion has
                // succeeded, desktopVersion is null and this throws.
                return new Version(desktopVersion.Version);
            }
        }
        #endregion

        /// <summary>
        /// 检查新版本
        /// </summary>
        /// <returns></returns>
        public bool CheckNewestVersion()
        {
            try
            {
                // Result blocks the calling thread until the request finishes. Any failure,
                // including a version string that Version can't parse, is wrapped in
                // ScanerException with the original as the inner exception.
                desktopVersion = ServletApi.GetNewestVersionAsync().Result;
                version = new Version(desktopVersion.Version);
                return version > localVersion;
            }
            catch (Exception ex)
            {
                throw new ScanerException("获取新版本失败:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 开始下载文件
        /// </summary>
        /// <returns></returns>
        public async Task<string> DownloadNewestSetupFileAsync()
        {
            try
            {
                int byteSize = 512;
                var downloadFolder = System.Environment.GetEnvironmentVariable("TEMP");
                var uri = new Uri(desktopVersion.UpgradeFile);
                // The local file name is the last segment of the URL path; for example,
                // /files/setup.exe gives setup.exe.
                var fileInfo = new FileInfo(uri.PathAndQuery);

                string downloadFile = Path.Combine(downloadFolder, fileInfo.Name);
                // File.Create replaces any earlier download of the same name.
                using (var writeStream = File.Create(downloadFile))//文件流对象用来写文件，清空同名的旧文件  
                {
                    //创建请求用来下载数据  
                    using (var webResponse = await ((HttpWebRequest)WebRequest.Create(uri)).GetResponseAsync())
                    {
                        using (var responseStream = webResponse.GetResponseStream())//对象用来把数据写到文件中  
                        {
                            // ContentLength is -1 when the server sends no length, and that value
                            // is passed on as TotalLength.
                            long totalLength = webResponse.ContentLength;
                            //临时存储  
                            byte[] bytesArray = new Byte[byteSize];
                            int currentPosition = 0;
                            int readCount = 0;
                            // Each pass reads up to 512 bytes, writes them, then reports the
                            // running byte total.
                            while ((readCount = responseStream.Read(bytesArray, 0, byteSize)) > 0)//读取数据到允许存储的bytesArray中  
                            {
                                writeStream.Write(bytesArray, 0, readCount);//把数据写到文件中  
                                currentPosition += readCount;

                                if (OnDownloadingHandle != null)
                                {
                                    //触发状态改变事件  
                                    var downloading = new DownloadingPercent
                                    {
                                        TotalLength = (int)totalLength,
                                        CurrentPosition = currentPosition
                                    };
                                    // An exception thrown by a progress handler is swallowed, so
                                    // it cannot end the download.
                                    try
                                    {
                                        OnDownloadingHandle(downloading);
                                    }
                                    catch { }
                                }
                            }
                            responseStream.Close();
                        }
                    }

                    writeStream.Flush();
                    writeStream.Close();
                }


                return downloadFile;
            }
            catch (Exception ex2)
            {
                try
                {
                    // Whether or not an error handler is attached or throws, the method returns an
                    // empty string. A partly written file stays in TEMP.
                    OnDownloadErrorHandle?.Invoke(ex2);
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }


    }
}
