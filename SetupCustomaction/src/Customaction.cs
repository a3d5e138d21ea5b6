/*
 * Adds a Windows Firewall permission for the installed BMS.exe when an installer commits, and
 * removes it again on rollback or uninstall. Each installer phase first calls the base Installer
 * method, then builds the exe path from the installer's "dir" parameter and passes it to the add
 * or remove helper. Those helpers use the newer firewall policy COM object when it is registered
 * and otherwise fall back to the older authorized-application list. Two folder helpers check and
 * empty a folder, reporting each failure in a message box.
 */
using Microsoft.Win32;
using NetFwTypeLib;
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace SetupCustomaction
{
    //Installerクラスから継承する。必ずRunInstaller属性を指定する
    [System.ComponentModel.RunInstaller(true)]
    public class Customaction : System.Configuration.Install.Installer
    {
        /// <summary>
        /// The same name is used as the rule name when adding and removing the entry, so both must
        /// stay equal for removal to find the entry.
        /// </summary>
        readonly string appName = "BMS";
        readonly string appFileName = "BMS.exe";
        /// <summary>
        /// Returns true if the folder holds any subfolder at any depth or any file directly inside
        /// it. For example, a folder whose only content is an empty nested subfolder gives true
        /// through the first check.
        /// </summary>
        private bool IsFileExistInFolder(string folderPath)
        {
            //指定したパスが存在しないなら
            if (!System.IO.Directory.Exists(folderPath))
            {
                // A missing folder is reported as having no content instead of throwing.
                return false;
            }

            bool result = false;

            // A listing error is ignored and leaves result as it was, so an unreadable folder can
            // still count as empty.
            try
            {
                //フォルダー
                string[] dirs =
                    Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories);

                if(dirs != null && dirs.Length > 0)
                {
                    result = true;
                }
            }
            catch
            {

            }

            try
            {
                // Files are checked only at the top level, while subfolders were searched
                // recursively above.
                string[] files =
                        Directory.GetFiles(folderPath, "*", SearchOption.TopDirectoryOnly);

                if (files != null && files.Length > 0)
                {
                    result = true;
                }
            }
            catch
            {

            }

            return result;
            
        }
     
        /// <summary>
        /// Deletes the folder's contents and then the folder itself, reporting the first failing
        /// step in a message box and stopping there.
        /// </summary>
        private void folderRemove(string folderPath)
        {
            try
            {
                foreach (string s in System.IO.Directory.GetDirectories(
                    folderPath, "*", System.IO.SearchOption.TopDirectoryOnly) )
                {
                    // Only the top-level subfolders are listed: the recursive delete of each
                    // takes the folders nested in it.
                    System.IO.Directory.Delete(s, true);
                }
            }
            catch (Exception ex)
            {
                //エラーメッセージを表示する
                MessageBox.Show(ex.Message, "delete folderes",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
                // Returning here keeps the file loop and the final folder delete from running
                // after a subfolder could not be removed.
                return;
            }

            try
            {
                foreach (string f in System.IO.Directory.GetFiles(
                    folderPath, "*", System.IO.SearchOption.TopDirectoryOnly))
                {
                    // Files are deleted one by one, so files removed before a failure stay
                    // deleted.
                    System.IO.File.Delete(f);
                }
            }
            catch (Exception ex)
            {
                //エラーメッセージを表示する
                MessageBox.Show(ex.Message, "delete files",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
                return;
            }


            //指定したパスのフォルダを削除する
            //パスの大もとのフォルダも削除するか
            //空でなければ削除しない
            try
            {
                // The non-recursive delete throws if anything remains in the folder, which leaves
                // a non-empty folder in place.
                System.IO.Directory.Delete(folderPath, false);
            }
            catch (Exception ex)
            {
                //エラーメッセージを表示する
                MessageBox.Show(ex.Message, "delete folder",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
        }

    /// <summary>
    /// Errors of any kind are swallowed here, so callers cannot tell whether the entry was added.
    /// </summary>
    private void firewallSettingAdd(string name,string exePath)
        {
            try
            {
                Type netFwPolicy2ProgType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                // With no FwPolicy2 class registered, the older per-profile authorized-application
                // API is used instead.
                if (netFwPolicy2ProgType == null)
                {
                    Type netFwAuthAppType = Type.GetTypeFromProgID(
                        "HNetCfg.FwAuthorizedApplication");

                    if (netFwAuthAppType == null)
                    {
                        return;
                    }

                    INetFwAuthorizedApplication netFwApp =
                        (INetFwAuthorizedApplication)Activator.CreateInstance(netFwAuthAppType);
                    
                    netFwApp.Name = name;
                    // The full path is stored so the older removal path, which looks the entry up
                    // by its full path, can match it.
                    netFwApp.ProcessImageFileName = Path.GetFullPath(exePath);
                    // The entry allows every remote address and both IP versions.
                    netFwApp.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                    netFwApp.IpVersion = NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY;
                    netFwApp.Enabled = true;



                    Type netFwMgrType = Type.GetTypeFromProgID(
                        "HNetCfg.FwMgr",true);
                    INetFwMgr mgr = (INetFwMgr)Activator.CreateInstance(netFwMgrType);
                    // The application is added only to the current profile's list.
                    mgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(netFwApp);
                }
                else
                {
                    INetFwPolicy2 netFwPolicy2 =
                        (INetFwPolicy2)Activator.CreateInstance(netFwPolicy2ProgType);
                    INetFwRule rule =
                        (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(
                        "HNetCfg.FwRule"));

                    rule.Name = name;
                    rule.ApplicationName = Path.GetFullPath(exePath);
                    // The rule applies to every protocol; direction and action keep the rule
                    // object's defaults.
                    rule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_ANY;
                    rule.Enabled = true;
                    netFwPolicy2.Rules.Add(rule);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors firewallSettingAdd: the newer API removes the rule by its name, the older one
        /// removes the entry by full exe path. Failures are swallowed.
        /// </summary>
        private void firewallSettingRemove(string name, string exePath)
        {
            try
            {
                Type netFwPolicy2ProgType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
                if (netFwPolicy2ProgType == null)
                {
                    string exePathFull = Path.GetFullPath(exePath);
                    //HNetCfg.FwMgr
                    Type netFwMgrType = Type.GetTypeFromProgID(
                           "HNetCfg.FwMgr", true);
                    if (netFwMgrType == null)
                    {
                        return;
                    }
                    INetFwMgr mgr = (INetFwMgr)Activator.CreateInstance(netFwMgrType);
                    // The key must equal the ProcessImageFileName stored when adding, so the "dir"
                    // value must resolve to the same full path.
                    mgr.LocalPolicy.CurrentProfile
                        .AuthorizedApplications.Remove(exePathFull);
                }
                else
                {
                    INetFwPolicy2 netFwPolicy2 =
                        (INetFwPolicy2)Activator.CreateInstance(netFwPolicy2ProgType);

                    // Only the name is used here, so exePath has no effect on this branch.
                    netFwPolicy2.Rules.Remove(name);
                }
            }
            catch
            {
            }
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // No custom work is done at install time; firewall registration waits for Commit.
            base.Install(stateSaver);//システムへの登録前に呼びたいので前に配置。
        }
        //インストール時に実行する
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);//システムへの登録後の最後に呼ぶ
            // Because firewallSettingAdd catches its own errors, this handler sees only failures
            // building the path, such as a missing "dir" parameter.
            try
            {
                //FWへアプリケーション登録を行う。
                string exePath = Path.Combine(
                        this.Context.Parameters["dir"].TrimEnd(Path.DirectorySeparatorChar),
                        appFileName);
                
                // For example, a "dir" of C:\App\ is trimmed to C:\App and combined into
                // C:\App\BMS.exe.
                firewallSettingAdd(appName, exePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Commit CustomAction エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        //インストール取消時に呼ばれる
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);

            // The path is built without trimming; Path.Combine still yields one separator when
            // "dir" ends with one.
            try
            {
                //FWへのアプリケーション登録を解除する
                string exePath = Path.Combine(
                    this.Context.Parameters["dir"], appFileName);

                // Errors inside the remove helper never reach this catch block.
                firewallSettingRemove(appName, exePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Rollback CustomAction エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        //実行ファイルのアンインストール時に呼ばれる
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);

            try
            {
                //FWへのアプリケーション登録を解除する
                string exePath = System.IO.Path.Combine(
                    this.Context.Parameters["dir"],
                    appFileName);
                // Removal uses the same rule name and file name as Commit, so an entry added there
                // is the one targeted.
                firewallSettingRemove(appName, exePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Uninstall CustomAction エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
        }

    }
}
