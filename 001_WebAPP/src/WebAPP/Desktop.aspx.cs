/*
 * Builds the desktop for a logged-in user: an HTML menu, a bundle of JavaScript source, and
 * pass-through calls for shortcuts, pending tasks, case progress, calendar notes and access info.
 * GetDesktopMenu reads the user's menu rows from Login by the UserCode cookie, emits each
 * top-level row and lets RecChildMenu recursively append nested rows as table markup. GetUserPower
 * joins a fixed list of shared scripts from GetPublicJs with every .js file in each menu folder
 * listed by UserRight. All script files are read from disk through GetScriptFileString. Results
 * are returned as strings to the caller.
 */
using System;
using System.IO;
using System.Web.UI;
using Supervision.Common.Util;
using Supervision.Common.Web;
using Supervision.Common;
using System.Data.OracleClient;
using System.Data;
using Supervision.Biz;
using Supervision.Biz.Security;
using Supervision.Biz.Common;
using System.Text;
using Supervision.Biz.Desktop;
namespace WebApp
{
    public partial class Desktop : PageBase
    {
        #region 获得桌面功能菜单
        /// <summary>
        /// Builds the menu by concatenating into tempresult. Each top-level entry gets either a
        /// header that loads a module or a header that toggles its submenu. That header is followed
        /// by a menuline table with id menu plus the sID, into which RecChildMenu writes the
        /// children. The result ends with one closing div. With no menu rows it is just that tag.
        /// </summary>
        public string GetDesktopMenu(RequestParams RP)
        {
            //根菜单
            string divMenu = "<div style='text-align:center;width:100%;'><table class='menutable menublur' cellpadding='0' cellspacing='0'><tr><td onclick=displaymenu(this,'{0}')><b>{1}</b></td></tr></table>";
            // {0} receives the text of an object literal built from the class name, title and
            // code, which is passed to desktop.loadModule.
            string firstMenu = "<table class='menutable menublur' cellpadding='0' cellspacing='0'><tr><td onclick=desktop.loadModule({0},true) ><b>{1}</b></td></tr></table>";
            string seccondMenuLine = "<table class='menulinetable' cellpadding='0' cellspacing='0' id='menu{0}'><tr><td class='menuline'></td></tr>";
            string height = "<table><tr><td height=2></td></tr></table>";
            string tempStr = string.Empty;
            string tempresult = string.Empty;
            string x = string.Empty;
            string name = string.Empty;
            string pClassName = string.Empty;
            string ptemp = string.Empty;

            Login loginLogic = new Login();

            //加载功能菜单
            DataSet dsmenu = loginLogic.GetUserSysMenu(RP.Cookies[EnumCookiesName.UserCode.ToString()].Value);
            if (dsmenu.Tables["T_Menu"].Rows.Count > 0)
            {
                // Top-level entries are the rows whose parent id is 0.
                DataRow[] dr_Menu = dsmenu.Tables["T_Menu"].Select("nParentID=0");

                foreach (DataRow dr in dr_Menu)
                {
                    //结点ID
                    ptemp = dr["sID"].ToString();
                    //结点名称
                    name = dr["sName"].ToString();
                    x = dr["sCode"].ToString();  
                    // Reading a column that the table lacks throws. The catch then treats the row
                    // as having no class name.
                    try
                    {
                        pClassName = dr["sClassName"].ToString();
                    }
                    catch
                    {
                        pClassName = string.Empty;
                    }
                    //一级菜单
                    if (pClassName != string.Empty)
                    {
                        // A row with a class name becomes a directly loadable module. For example,
                        // class X, name A and code 01 give
                        // loadModule({_oClassName:X,_sTitle:'A',_sID:'01'},true). The class name
                        // is inserted unquoted, so the client evaluates it as a script expression.
                        tempStr = String.Format(firstMenu, "{_oClassName:" + (pClassName == string.Empty ? "" : pClassName) + ",_sTitle:'" + name + "',_sID:'" + x + "'}", name);
                        tempresult += tempStr;
                    }
                    else
                    {
                        // Without a class name, the entry only toggles the submenu table whose id
                        // is menu followed by its sID.
                        tempStr = String.Format(divMenu, ptemp, name);
                        tempresult += tempStr;
                    }
                    //二级菜单
                    tempStr = String.Format(seccondMenuLine, ptemp);
                    tempresult += tempStr;

                    // Children are appended under this node's sID. Recursion continues down
                    // through every level that has rows.
                    RecChildMenu(ref tempresult, string.Empty, ptemp, dsmenu);
                    // Closes the menuline table opened above, then adds a small spacer table.
                    tempresult += "</table>" + height; 
                }
            }

            return tempresult + "</div>";
        }
        #endregion

        #region 递归取得树菜单的子结点
        /// <summary>
        /// 递归取得树菜单的子结点
        /// </summary>
        /// <param name="innerHtml">控制容器</param>
        /// <param name="pMenu">父結点菜单</param>
        /// <param name="pID">父菜单ID</param>
        /// <param name="ds">返回人员菜单权限的DataSet</param>
        private void RecChildMenu(ref string innerHtml, string pMenu, string pID, DataSet ds)
        {
            // Leaf rows load a module. In all these templates {2} is the text indent in pixels.
            string menuItem = "<tr><td style='text-align:left;cursor:hand;width:100%;height:22px;font-size:12px;text-indent:{2}px;' valign='middle' onclick=\"ChangeBackgroud(this);desktop.loadModule({0},true)\" ><nobr>{1}</nobr></td></tr>";
            // Rows with children show an expand arrow and toggle the nested table menu{0}.
            string menuItem2 = "<tr><td style='text-align:left;cursor:hand;width:100%;height:22px;font-size:12px;text-indent:{2}px;' valign='middle' onclick=displaymenu(this,'{0}')><img src='images/arrow-expand.png'><nobr>&nbsp;&nbsp;<b>{1}</b></nobr></td></tr>";
            string divMenu = "<tr><td style='text-align:left;'><table cellpadding='0' cellspacing='0' id='menu{0}' width='100%'>";
            // {0} is passed to OpenLocalApp as a quoted argument.
            string exitOperation = "<tr><td style='text-align:left;cursor:hand;width:100%;height:22px;font-size:12px;text-indent:{2}px;' valign='middle' onclick=\"ChangeBackgroud(this);OpenLocalApp('{0}')\" ><nobr>{1}</nobr></td></tr>";
            string openSecrityInterface = "<tr><td style='text-align:left;cursor:hand;width:100%;height:22px;font-size:12px;text-indent:{2}px;' valign='middle' onclick=\"ChangeBackgroud(this);OpenSecrityInterface();\" ><nobr>{1}</nobr></td></tr>";
              
            string tempStr = string.Empty; string cname = string.Empty; string x = string.Empty; string pClassName = string.Empty;
            int textindent = 1;
            // Selects the direct children of pID; the parent id is quoted inside the filter
            // expression.
            DataRow[] dr_Menu = ds.Tables["T_Menu"].Select("nParentID='" + pID + "'");
            foreach (DataRow dr in dr_Menu)
            {
                // Looks ahead one level to decide whether this row has children of its own.
                DataRow[] drs = ds.Tables["T_Menu"].Select("nParentID='" + dr["sID"].ToString() + "'");
                //菜单次行中的文字缩进字符数
                textindent = dr["sID"].ToString().Length / 2 - 2;
                try
                {
                    pClassName = dr["sClassName"].ToString();
                }
                catch
                {
                    pClassName = string.Empty;
                }
                //有子菜单
                if (drs.Length > 0)
                {
                    // A parent row emits its toggle line, opens a nested table with id menu plus
                    // its sID, recurses into its children, then closes that table.
                    tempStr = String.Format(menuItem2, dr["sID"].ToString(), dr["sName"].ToString(), Convert.ToString(textindent * 12 + 6));
                    innerHtml += tempStr;
                    tempStr = String.Format(divMenu,dr["sID"].ToString());
                    innerHtml += tempStr;
                    RecChildMenu(ref innerHtml, string.Empty, dr["sID"].ToString(), ds);
                    innerHtml += "</table>";
                }
                else
                {
                    // Leaves are matched by display name. The first two open a local app with
                    // argument 0 or 1, the next calls OpenSecrityInterface, and every other leaf
                    // loads its module.
                    if (dr["sName"].ToString() == "权限管理" || dr["sName"].ToString() == "监控在线")
                    {
                        tempStr = String.Format(exitOperation, dr["sName"].ToString() == "权限管理" ? "0" : "1", dr["sName"].ToString(), Convert.ToString(textindent * 12 + 6));
                        innerHtml += tempStr;
                    }
                    else if (dr["sName"].ToString() == "安全保障")
                    {
                        tempStr = String.Format(openSecrityInterface, "", dr["sName"].ToString(), Convert.ToString(textindent * 12 + 6));
                        innerHtml += tempStr;
                    }
                    else
                    {
                        // Unlike the top level, an empty class name is written as the literal ''
                        // so the generated object literal keeps a value for _oClassName.
                        tempStr = String.Format(menuItem, "{_oClassName:" + (pClassName == string.Empty ? "''" : pClassName) + ",_sTitle:'" + dr["sName"].ToString() + "',_sID:'" + dr["sID"].ToString() + "'}", dr["sName"].ToString(), Convert.ToString(textindent * 12 + 6));
                        innerHtml += tempStr;
                    }
                }
            }
        }
        #endregion

        #region 取用户权限对应的js集合
        /// <summary>
        /// Returns one string of JavaScript: the shared scripts first, then every top-level .js
        /// file in BusinessJs/ plus the path, for each UserRight menu row with a non-empty
        /// sJsFilePath. Six paths are skipped; some scripts from two of those folders are loaded by
        /// name in GetPublicJs.
        /// </summary>
        public string GetUserPower(RequestParams RP)
        {
            StringBuilder sb = new StringBuilder();
            //加载公共JS
            sb.Append(GetPublicJs());
            //新开通了哪些功能的js
            UserRight userRight = new UserRight();
            DataSet dsjs = userRight.GetMenu();

            // When GetMenu returns null, only the shared scripts are returned.
            if (dsjs != null)
            {
                // Only the first table of the returned DataSet is read.
                DataRow[] drs = dsjs.Tables[0].Select("sJsFilePath <> ''");
                foreach (DataRow dr in drs)
                {
                    // Directory.GetFiles throws if the mapped folder does not exist, so every path
                    // that is not excluded must name an existing folder under BusinessJs.
                    if (dr["sJsFilePath"].ToString() != "BaseInfo/Person" && dr["sJsFilePath"].ToString() != "BaseInfo/Unit" &&
                        dr["sJsFilePath"].ToString() != "BaseInfo/ProjectZTB" && dr["sJsFilePath"].ToString() != "BaseInfo/XZCheck" &&
                        dr["sJsFilePath"].ToString() != "BaseInfo/GOVStock" && dr["sJsFilePath"].ToString() != "CaseManagement/CaseEnrol")
                        sb.Append(LoadDirectoryFiles("BusinessJs/" + dr["sJsFilePath"].ToString(), System.IO.Directory.GetFiles(Server.MapPath("BusinessJs/" + dr["sJsFilePath"].ToString()), "*.js", SearchOption.TopDirectoryOnly)));
                }
            }
            return sb.ToString();
        }
        #endregion

        #region  加载公共地js文件
        /// <summary>
        /// Concatenates the shared scripts in this fixed order; a missing file contributes an empty
        /// string. The bundle ends with a call to fn_SetFtpServer carrying the FTP settings from
        /// configuration, followed by a _IsScroll variable.
        /// </summary>
        private string GetPublicJs()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetScriptFileString("BusinessJs/EditPageTemplet.js"));
            sb.Append(GetScriptFileString("BusinessJs/RightMenu.js"));
            sb.Append(GetScriptFileString("BusinessJs/BusinessEnum.js"));
            sb.Append(GetScriptFileString("BusinessJs/UsefulLMenu.js"));

            sb.Append(GetScriptFileString("ExtJs3.0/Custom/PagingToolbar.js"));
            sb.Append(GetScriptFileString("ExtJs3.0/Custom/TextArea.js"));
            sb.Append(GetScriptFileString("ExtJs3.0/Custom/uploadFile.js"));
            sb.Append(GetScriptFileString("ExtJs3.0/Custom/Combo.js"));
            sb.Append(GetScriptFileString("ExtJs3.0/Custom/NumberField.js"));

            sb.Append(GetScriptFileString("BusinessJs/ImgGroupListView.js"));
            sb.Append(GetScriptFileString("BusinessJs/QueryParamGrid.js"));
            sb.Append(GetScriptFileString("BusinessJs/ComboUnitTree.js"));
            sb.Append(GetScriptFileString("BusinessJs/AlinkSearch.js"));
            sb.Append(GetScriptFileString("BusinessJs/OutWeb/WebIframe.js"));
            sb.Append(GetScriptFileString("FrameCore/iframeTab.js"));

            sb.Append(GetScriptFileString("BusinessJs/VideoControl/VideoFrame.js"));
            sb.Append(GetScriptFileString("BusinessJs/FolderManagement/FolderSetting.js"));
            sb.Append(GetScriptFileString("BusinessJs/Search/AllFiles.js"));
            sb.Append(GetScriptFileString("BusinessJs/Search/Relation.js"));
            sb.Append(GetScriptFileString("BusinessJs/Search/Across.js"));
             
            sb.Append(GetScriptFileString("BusinessJs/ComboSearch.js"));
            sb.Append(GetScriptFileString("BusinessJs/Aduit.js"));
            sb.Append(GetScriptFileString("BusinessJs/SenderWin.js")); 
            sb.Append(GetScriptFileString("BusinessJs/BaseInfo/Person/PersonSetting.js"));
            sb.Append(GetScriptFileString("BusinessJs/BaseInfo/Person/Tab_Person.js"));
            sb.Append(GetScriptFileString("BusinessJs/BaseInfo/Person/UnitSetting.js"));
            sb.Append(GetScriptFileString("BusinessJs/BaseInfo/Person/GOVStockSteting.js"));
            sb.Append(GetScriptFileString("BusinessJs/BaseInfo/Person/HZProjects.js"));
            sb.Append(GetScriptFileString("BusinessJs/BaseInfo/Person/PROJInfo.js"));
            sb.Append(GetScriptFileString("BusinessJs/CaseManagement/CaseEnrol/CaselueSetting.js"));
            sb.Append(GetScriptFileString("BusinessJs/ClueManagement/LGLZ/LGLZ.js"));
            sb.Append(GetScriptFileString("BusinessJs/VideoControl/VideoCaseList.js"));
            sb.Append(GetScriptFileString("BusinessJs/VideoControl/HistoryTrial.js"));
            sb.Append(GetScriptFileString("BusinessJs/SystemManagement/UpdatePsd/UpdatePsd.js"));
            // Each app setting is placed between single quotes in the generated script.
            string transferFilePathFunction = "fn_SetFtpServer({_ftpServer : '" + PublicMethod.AppSetting("ftpServer") + "',_ftpPort : '" + PublicMethod.AppSetting("ftpPort") + "',_ftpUser : '" + PublicMethod.AppSetting("ftpUser") + "',_ftpPsd : '" + PublicMethod.AppSetting("ftpPsd") + "'});";
            sb.Append(transferFilePathFunction);
            // IsScroll is inserted unquoted, so the configured value must be a valid script
            // literal such as true or false.
            sb.Append("var _IsScroll=" + PublicMethod.AppSetting("IsScroll") + ";");//加载滚动条

            return sb.ToString();
        }
        #endregion

        #region 加载用户有权限的JS
        /// <summary>
        /// Appends the content of each listed file whose path contains .js after its first
        /// character. Each file is addressed as sDirectory plus the name after the last backslash:
        /// a path ending in \x.js with sDirectory BusinessJs/A reads BusinessJs/A/x.js.
        /// </summary>
        private string LoadDirectoryFiles(string sDirectory, string[] jsFiles)
        {
            string tempstr = "";
            StringBuilder sb = new StringBuilder();

            foreach (string sfilename in jsFiles)
            {
                if (sfilename.LastIndexOf(".js") > 0)
                {
                    tempstr = sfilename.Substring(sfilename.LastIndexOf("\\") + 1);
                    sb.Append(GetScriptFileString(sDirectory + "/" + tempstr));
                }
            }

            return sb.ToString();
        }
        #endregion

        #region 获得IO对象流中的字符串
        /// <summary>
        /// 获得IO对象流中的字符串
        /// </summary>
        /// <param name="jsFile"></param>
        /// <returns></returns>
        private string GetScriptFileString(string jsFile)
        {
            // Maps the virtual path to a disk path. A file that does not exist yields an empty
            // string instead of an error.
            string _jsFile = Server.MapPath(jsFile);
            FileInfo fi = new FileInfo(_jsFile);
            if (fi.Exists == true)
            {
                FileStream fs_read = fi.Open(FileMode.Open, FileAccess.Read);
                // Reads the whole file into a buffer of its length, closes the stream and decodes
                // the bytes as UTF-8. Encoding.GetString keeps a leading byte order mark as a
                // character.
                byte[] bytes = new byte[fs_read.Length];
                fs_read.Read(bytes, 0, (int)fs_read.Length);
                fs_read.Close();

                return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region 注册Js块
        /// <summary>
        /// Registers a script include once per key. An empty key registers nothing, and any
        /// exception from the registration is swallowed.
        /// </summary>
        private void RegisterIncludeClientScript(string key, string url)
        {
            if (key != string.Empty)
            {
                try
                {
                    if (!ClientScript.IsClientScriptIncludeRegistered(key))
                    {
                        ClientScript.RegisterClientScriptInclude(key, url);
                    }
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Adds the block under this page's type and key when the key check reports it absent.
        /// </summary>
        private void RegisterBlockClientScript(string key, string script)
        {
            ClientScriptManager cs = ClientScript;
            if (!cs.IsClientScriptBlockRegistered(key))
            {
                cs.RegisterClientScriptBlock(GetType(), key, script);
            }
        }
        #endregion

        #region 桌面快捷方式--biz
        /// <summary>
        /// Reading and saving shortcuts pass the request to ShortCut and return its string
        /// unchanged.
        /// </summary>
        public string GetShortCut(RequestParams RP)
        {
            ShortCut shortCut = new ShortCut();
            return shortCut.GetShortCut(RP);
        }
        public string SaveShortCut (RequestParams RP)
        {
            ShortCut shortCut = new ShortCut();
            return shortCut.SaveShortCut(RP);
        }
        #endregion

        #region 获得代办任务
        public string GetWaitingWork(RequestParams RP)
        {
            Task task = new Task();

            // Pending tasks are listed for the user named by the UserCode cookie, and the task
            // layer's JSON string is returned as is.
            string UserCode = RP.Cookies[EnumCookiesName.UserCode.ToString()].Value;
            string jsonString = task.GetTaskLists(UserCode);

            return jsonString;
        }

        /// <summary>
        /// Deletes the task whose code comes from the form field code. It returns {success:true}
        /// whenever DeleteTask returns without throwing.
        /// </summary>
        public string DeleteWaitingWork(RequestParams RP)
        {
            Task task = new Task();

            String bizCode = RP.RequestForm["code"];
            task.DeleteTask(bizCode);

            return "{success:true}";
        }

        #endregion

        #region 获取案件流程进度
        /// <summary>
        /// Case progress is looked up for the user named by the UserCode cookie.
        /// </summary>
        public string GetCaseProgress(RequestParams param)
        {
            string userCode;
           
            userCode = param.Cookies[EnumCookiesName.UserCode.ToString()].Value;

            CaseProgress progresss = new CaseProgress();
            return progresss.GetProgress(userCode);

        }
        #endregion

        #region 添加日历
        /// <summary>
        /// Form fields are passed to NoteCalendar by position. isalert and ispublic go through
        /// Convert.ToInt32, which throws on non-numeric text and turns a null value into 0.
        /// </summary>
        public String Add_Calendar(RequestParams RP)
        {
            NoteCalendar notecalendarlogic = new NoteCalendar();
            return notecalendarlogic.Add_Calendar(
                RP.RequestForm["organcode"],
                RP.RequestForm["userid"],
                RP.RequestForm["content"],
                RP.RequestForm["notedate"],
                RP.RequestForm["notetime"],
                Convert.ToInt32(RP.RequestForm["isalert"]),
                Convert.ToInt32(RP.RequestForm["ispublic"])
                );
        }
        #endregion

        #region 编辑日历
        /// <summary>
        /// Takes the same fields as Add_Calendar plus noteid, which selects the note to change.
        /// </summary>
        public String Edit_Calendar(RequestParams RP)
        {
            NoteCalendar notecalendarlogic = new NoteCalendar();
            return notecalendarlogic.Edit_Calendar(
                RP.RequestForm["organcode"],
                RP.RequestForm["userid"],
                RP.RequestForm["content"],
                RP.RequestForm["notedate"],
                RP.RequestForm["notetime"],
                Convert.ToInt32(RP.RequestForm["isalert"]),
                Convert.ToInt32(RP.RequestForm["ispublic"]),
                RP.RequestForm["noteid"]
                );
        }
        #endregion

        #region 取得指定日期的记事
        /// <summary>
        /// Notes for one organization, date and user, serialized through JsonDataSet.
        /// </summary>
        public string Get_Calendar(RequestParams RP)
        {
            NoteCalendar notecalendarlogic = new NoteCalendar();
            DataSet ds = notecalendarlogic.Get_Calendar(
                                            RP.RequestForm["organcode"],
                                            RP.RequestForm["notedate"],
                                            RP.RequestForm["userid"]
                                            );

            JsonDataSet jsondataset = new JsonDataSet();
            jsondataset.JsonDataSetCopyDataSet(ds);
            return jsondataset.ToString();
        }
        #endregion
        #region 更新日历记事--推后三天
        /// <summary>
        /// Passes only the organization code and note id; NoteCalendar decides the new date.
        /// </summary>
        public string Update_Calendar(RequestParams RP)
        {
            NoteCalendar notecalendarlogic = new NoteCalendar();
            return notecalendarlogic.Update_Calendar(
                                 RP.RequestForm["organcode"],
                                 RP.RequestForm["noteid"]
                                );
        }
        #endregion

        #region 取得当前访问信息
        /// <summary>
        /// Returns SecrityInterface's access info string unchanged.
        /// </summary>
        public string GetAccessInfo(RequestParams RP)
        {
            SecrityInterface secrityinterfacelogic = new SecrityInterface();
            return secrityinterfacelogic.GetAccessInfo();

        }
        #endregion

    }
}
