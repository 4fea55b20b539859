/*
 * Runs a borderless login and update window that sits in front of one of several desktop
 * executables and starts the chosen one with login arguments. The constructor picks the edition
 * from whichever executable exists. It then loads business details either from a local Jet
 * database named in probe.xml or from a MySQL database picked from a cloud account list. Those
 * details feed the painted info panel and the credential check. Loading the form points the
 * embedded browser at a notice page; when that page completes with the expected title, a worker
 * thread compares the server's update list with the local one, downloads changed files through a
 * Temp folder, copies them into place and shows the start button.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Threading;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using Microsoft.Win32;

namespace update2
{
    public partial class frmLauncher : Form
    {
        /// <summary>
        /// Base update address from configuration; CheckVersion appends an edition folder to it,
        /// and DownLoad reads update.xml and every file relative to the result.
        /// </summary>
        String uri = ConfigurationManager.AppSettings["UpdateUri"];
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER; CheckVersion appends the edition's key name, and
        /// regi_value opens the result.
        /// </summary>
        String regist = "SOFTWARE\\";
        /// <summary>
        /// Executable name without ".exe". It is used to launch the program, to find it among
        /// running processes and, when it equals the cloud name, to switch every database step to
        /// MySQL. It keeps this default when CheckVersion finds no known executable.
        /// </summary>
        String strExe = "sollerex2015";
        String strNoticeUrl = ConfigurationManager.AppSettings["NoticeUrl"];
        String app = Application.StartupPath;
        /// <summary>
        /// Download staging area with a trailing separator, so row directories and file names are
        /// appended straight onto it; it is deleted before and after each update pass.
        /// </summary>
        String folder = Application.StartupPath + "\\Temp\\";

        /// <summary>
        /// ds holds the server update list, ds_client the local update.xml, and ds_list is created
        /// in DownLoad but never read here.
        /// </summary>
        DataSet ds;
        DataSet ds_client;
        DataSet ds_list;
        Thread th;
        /// <summary>
        /// Number of server rows whose file and version are not matched locally; a nonzero value
        /// turns on the download and copy stage.
        /// </summary>
        int all_file = 0;

        Process[] processes;

        //사업자 정보
        String strCompanyName = "";
        String strPersonName = "";
        String strAddress = "";
        /// <summary>
        /// Master credentials from configuration are accepted by btnStart_Click in addition to the
        /// aid and apass pair read from the Admin table.
        /// </summary>
        String strMasterId = ConfigurationManager.AppSettings["MasterId"];
        String strMasterPass = ConfigurationManager.AppSettings["MasterPass"];
        String strAdminId = "";
        String strAdminPass = "";

        //사용자 정보
        int intUserNum = -1;
        /// <summary>
        /// Stays -1 until a database lookup finds a user; 0 is set only for the admin or master
        /// login.
        /// </summary>
        String strUserName = "";

        /// <summary>
        /// In the local edition this is the full path of the .mdb file; in the cloud edition it is
        /// the MySQL database name, which MysqlConnect also uses as the user name for the two named
        /// cloud types.
        /// </summary>
        String mdbpoint = "";

        /// <summary>
        /// Cloud host details copied from the selected account row; an empty type after selection
        /// means no database could be chosen and the form falls back to the no-login panel.
        /// </summary>
        String databaseType = "";
        String databaseIp = "";
        String databasePort = "";

        /// <summary>
        /// Parsed probe.xml; its basic/select value names the office row in use.
        /// </summary>
        DataSet ds_probe;

        //로그인
        bool login = false;
        /// <summary>
        /// Failed attempts so far; the third failure exits the process.
        /// </summary>
        int inLoginFailCount = 0;

        //로딩
        int browserLoading = 0;

        /// <summary>
        /// One OleDb connection and command shared by every local query, opened once and closed in
        /// frmLauncher_FormClosed.
        /// </summary>
        OleDbConnection conn;
        OleDbCommand comm;

        /// <summary>
        /// MySQL counterparts of conn and comm for the cloud edition, opened by MysqlConnect.
        /// </summary>
        MySqlConnection Myconn;
        MySqlCommand Mycomm;
        MySqlDataAdapter Myadapter;

        /// <summary>
        /// Cursor offset inside the dragged control at the left-button press; Point.Empty means no
        /// drag is in progress.
        /// </summary>
        Point downPoint = Point.Empty;

        /// <summary>
        /// Brush, font and right-alignment format reused by every paint of the company info panel.
        /// </summary>
        Brush br = new SolidBrush(Color.White);
        Font ft = new Font("굴림", 9.0f);
        StringFormat sf = new StringFormat();

        /// <summary>
        /// Runs its steps in order: the controls must exist before the database loaders toggle
        /// panelNoLogin and btnStart, and CheckVersion must run before the edition test because it
        /// sets strExe, uri and regist.
        /// </summary>
        public frmLauncher()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Everything here runs before the form is shown, so the company details and the
            // visibility of the login fields are settled before the first paint and before
            // frmLauncher_Load builds the notice address.
            CheckVersion();
            // 클라우드 버전
            if (strExe == "sollerex2015Cloud")
            {
                this.load_office_db();
            }
            // 일반 버전
            else
            {
                this.Load_mdb();
            }
        }

 
        /// <summary>
        /// Returns the "keys" and "count" registry values as strings, or empty strings when the key
        /// has no values. Any exception, such as a missing value whose GetValue returns null, is
        /// swallowed and leaves the affected slots empty.
        /// </summary>
        public string[] regi_value()
        {
            string[] back = new string[2] { "", "" };
            try
            {
                RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser;
                regKey = regKey.CreateSubKey(regist);
                // CreateSubKey opens the key and creates it when it is missing, so a first run
                // gets an empty key and two empty strings.
                if (regKey == null || regKey.ValueCount == 0)
                {
                    return back;
                }
                back[0] = regKey.GetValue("keys").ToString();
                back[1] = regKey.GetValue("count").ToString();
            }
            catch
            {
            }
            return back;
        }

        /// <summary>
        /// Checks the startup folder for each known executable in a fixed order and takes the first
        /// one found. The cloud build wins over every other, so installing two editions side by
        /// side selects the earlier one in this list. Each branch appends one folder to uri and one
        /// key name to regist.
        /// </summary>
        private void CheckVersion()
        {
            // 클라우드 버전
            if (new FileInfo(Application.StartupPath + "\\sollerex2015Cloud.exe").Exists)
            {
                // For example, an UpdateUri of U becomes U + "easy2015_cloud/", so update.xml is
                // read from that folder.
                uri += "easy2015_cloud/";
                strExe = "sollerex2015Cloud";
                regist += "SolleRex2015Cloud";
                return;
            }
            // 프리미엄 버전
            if (new FileInfo(Application.StartupPath + "\\sollerex2015.exe").Exists)
            {
                uri += "easy2015_premium/";
                strExe = "sollerex2015";
                regist += "SolleRex2015";
                return;
            }
            // 스텐 버전
            if (new FileInfo(Application.StartupPath + "\\sollerex2015stand.exe").Exists)
            {
                uri += "easy2015_standard/";
                strExe = "sollerex2015stand";
                regist += "SolleRex2015Standard";
                return;
            }
            // 라이트 버전
            if (new FileInfo(Application.StartupPath + "\\sollerex2015lite.exe").Exists)
            {
                uri += "easy2015_lite/";
                strExe = "sollerex2015lite";
                regist += "SolleRex2015Lite";
                return;
            }

            // 프리미엄 바코드 버전
            if (new FileInfo(Application.StartupPath + "\\NewSollerexBarcode.exe").Exists)
            {
                uri += "NE_barcode/";
                strExe = "NewSollerexBarcode";
                regist += "NewSollerexBarcode";
                return;
            }
            // 프리미엄 버전
            if (new FileInfo(Application.StartupPath + "\\NewSollerex.exe").Exists)
            {
                uri += "NE/";
                strExe = "NewSollerex";
                regist += "NewSollerex";
                return;
            }
            // 라이트 버전
            if (new FileInfo(Application.StartupPath + "\\NewSollerexLite.exe").Exists)
            {
                uri += "NE_lite/";
                strExe = "NewSollerexLite";
                regist += "NewSollerexLite";
                return;
            }
        }

        /// <summary>
        /// The title bar and the full-window background image share these three handlers, so
        /// dragging either one moves the borderless form.
        /// </summary>
        private void panelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Stores where inside the control the press happened; MouseMove keeps that point under
            // the cursor.
            this.downPoint = new Point(e.X, e.Y);
        }

        private void panelTitleBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            this.downPoint = Point.Empty;
        }

        private void panelTitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.downPoint == Point.Empty)
            {
                return;
            }
            // e.X and e.Y are relative to the control, so the difference from the press point is
            // how far the cursor moved. A press at (10,5) followed by a move event at (30,8)
            // shifts the form 20 right and 3 down.
            this.Location = new Point(
                this.Left + e.X - this.downPoint.X,
                this.Top + e.Y - this.downPoint.Y);
        }

        //아이디, 비밀번호
        private void tbId_Enter(object sender, EventArgs e)
        {
            try
            {
                // The box shows hint text in silver until focused; the hint is cleared only when
                // it is still the exact hint, so typed input survives focus changes.
                if (this.tbId.Text == "아이디")
                {
                    this.tbId.Text = "";
                }
                this.tbId.ForeColor = Color.Black;
            }
            catch
            {
            }
        }

        private void tbId_Leave(object sender, EventArgs e)
        {
            try
            {
                if (this.tbId.Text == "")
                {
                    this.tbId.Text = "아이디";
                    this.tbId.ForeColor = Color.Silver;
                }
            }
            catch
            {
            }
        }

        private void tbPass_Enter(object sender, EventArgs e)
        {
            try
            {
                if (this.tbPass.Text == "비밀번호")
                {
                    this.tbPass.Text = "";
                }
                // Masking is switched on only while real input is expected; the Leave handler
                // turns it off again so the hint text reads normally.
                this.tbPass.PasswordChar = '*';
                this.tbPass.ForeColor = Color.Black;
            }
            catch
            {
            }
        }

        private void tbPass_Leave(object sender, EventArgs e)
        {
            try
            {
                if (this.tbPass.Text == "")
                {
                    this.tbPass.Text = "비밀번호";
                    // '\0' removes masking, so the restored hint appears as plain text.
                    this.tbPass.PasswordChar = '\0';
                    this.tbPass.ForeColor = Color.Silver;
                }
            }
            catch
            {
            }
        }

        //로그인
        private void panelExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// KeyPreview lets the form see Enter from any child control. Enter in the ID box moves to
        /// the password box. Enter anywhere else, including the password box, runs the start button
        /// logic.
        /// </summary>
        private void frmLauncher_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (this.tbId.Focused)
                {
                    this.tbPass.Focus();
                    return;
                }
                if (this.tbPass.Focused)
                {
                    btnStart_Click(sender, e);
                    return;
                }
                btnStart_Click(sender, e);
            }
        }

        /// <summary>
        /// Builds the notice page address and starts navigation; the page's completion events later
        /// start the update thread.
        /// </summary>
        private void frmLauncher_Load(object sender, EventArgs e)
        {
            // 클라우드 버전
            if (strExe == "sollerex2015Cloud") 
            {
                string popup_name = "";
                if (new System.IO.FileInfo(Application.StartupPath + "\\sollerex2015Cloud.bin").Exists)
                {
                    DataSet ds_login = new DataSet();
                    ds_login.ReadXml(Application.StartupPath + "\\sollerex2015Cloud.bin", XmlReadMode.Auto);
                    // The .bin file is read as XML; its registry table's first row supplies the
                    // account identifier.
                    popup_name = ds_login.Tables["registry"].Rows[0]["wid_value"].ToString();
                }               
                
                if (popup_name == "")
                {
                    // For example, an identifier of "abc" gives NoticeUrl +
                    // "?identifier=cloud_abc"; no file or an empty value uses a fixed cloud
                    // identifier.
                    strNoticeUrl = String.Format("{0}?identifier=cloud_sollerex", this.strNoticeUrl);
                }
                else
                {
                    strNoticeUrl = String.Format("{0}?identifier=cloud_{1}", this.strNoticeUrl, popup_name);
                } 
            } 
            // 일반 버전
            else 
            {
                // The registry "count" value becomes the identifier query parameter; when it is
                // empty, a fixed fallback identifier is used instead.
                string[] arrResult = this.regi_value();

                if (arrResult[1] == "")
                {
                    strNoticeUrl = String.Format("{0}?identifier=www.salesdesk.example", this.strNoticeUrl);
                }
                else
                {
                    strNoticeUrl = String.Format("{0}?identifier={1}", this.strNoticeUrl, arrResult[1]);
                }
            }

            // Assigning Url starts navigation, and each finished document raises
            // browser_DocumentCompleted.
            browser.Url = new Uri(strNoticeUrl);
        }

        /// <summary>
        /// Only completions after the first are acted on. A page whose title is not "launcher" is
        /// hidden behind the failure image and no update runs. The expected page reveals the
        /// browser and starts DownLoad on a background thread.
        /// </summary>
        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            browserLoading++;
            // script - trigger
            // 두번 로딩됨
            if (browserLoading > 1)
            {
                // This title check works as the signal that the notice server answered with the
                // expected page rather than an error page.
                if (browser.Document.Title != "launcher")
                {
                    picture_NoLoading.Image =  update2.Properties.Resources.no_loading;
                    picture_NoLoading.InitialImage = update2.Properties.Resources.no_loading;
                    browser.Visible = false;
                    return;
                }
                
                browser.Visible = true;
                picture_NoLoading.Visible = false;

                // th stays set after the first start, so later completions, such as in-page
                // navigation, never start a second update pass.
                if (th == null)
                {
                    th = new Thread(DownLoad);
                    th.Start();
                }
            }
        }

        /// <summary>
        /// Two modes follow from panelNoLogin. When it is visible, no login is needed, and the
        /// program is started as administrator at once. Otherwise the typed credentials are
        /// checked. A match launches the program and closes the launcher. A failure counts toward
        /// the three-attempt limit.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            //인트라넷
            if (panelNoLogin.Visible)
            {
                // The arguments pass user number 0 and the administrator name; Environment.Exit
                // ends the launcher immediately, including any running update thread.
                System.Diagnostics.Process.Start(app + "\\" + strExe + ".exe", "ApplicationRun 0 관리자");
                Environment.Exit(0);
            }
            else
            {
                try
                {
                    // Hint text is turned back into empty input so it is never sent as a real ID
                    // or password.
                    this.tbId.Text = ((this.tbId.Text == "아이디") ? "" : this.tbId.Text);
                    this.tbPass.Text = ((this.tbPass.Text == "비밀번호") ? "" : this.tbPass.Text);
                    if (strExe == "sollerex2015Cloud")
                    {
                        this.intUserNum = this.DbUserLoginCloud();
                    }
                    else
                    {
                        this.intUserNum = this.DbUserLogin();
                    }
                    // The database lookup runs first, but a match against the Admin row's pair or
                    // the configured master pair overrides its result with user number 0 and the
                    // administrator name.
                    if (this.tbId.Text == strAdminId && this.tbPass.Text == strAdminPass ||
                        this.tbId.Text == strMasterId && this.tbPass.Text == strMasterPass)
                    {
                        this.strUserName = "관리자";
                        this.intUserNum = 0;
                        DialogResult = DialogResult.OK;
                        System.Diagnostics.Process.Start(app + "\\" + strExe + ".exe", "ApplicationRun 0 관리자");
                        Close();
                    }
                    else if (this.intUserNum > 0)
                    {
                        DialogResult = DialogResult.OK;
                        this.strUserName = this.tbId.Text;
                        // Spaces in the name become "|" so the name stays one command-line token;
                        // "Kim Lee" with user 7 gives "ApplicationRun 7 Kim|Lee".
                        System.Diagnostics.Process.Start(app + "\\" + strExe + ".exe",
                            string.Format("ApplicationRun {0} {1}", this.intUserNum, this.strUserName.Replace(" ", "|")));
                        Close();
                    }
                    else if (inLoginFailCount == 2)
                    {
                        MessageBox.Show("3번을 연속하여 잘못 입력하였으므로 프로그램을 종료합니다.");
                        Environment.Exit(0);
                    }
                    else
                    {
                        // The count goes 0 to 1 on the first failure and 1 to 2 on the second, so
                        // the third failure hits the exit branch above.
                        inLoginFailCount++;
                        MessageBox.Show("아이디나 비밀번호를 잘못입력하셨습니다.\n3번 잘못 입력하면 자동으로 종료됩니다.\n웹아이디가 아닌 기존 로그인정보를 입력해 주십시요.");
                        if (this.tbId.Text == "")
                        {
                            // The Leave handlers ignore their arguments, so calling them with null
                            // restores the silver hint text on fields cleared above.
                            this.tbId_Leave(null, null);
                        }
                        if (this.tbPass.Text == "")
                        {
                            this.tbPass_Leave(null, null);
                        }
                        this.tbId.Focus();
                    }
                }
                catch (Exception ex)
                {
                    classException.exception(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Each of these handlers hands a fixed web address to explorer.exe, which opens it in the
        /// default browser.
        /// </summary>
        private void panelFormBuy_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/html/03/04.php");
        }

        private void panelPointChanger_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/html/03/03.php");
        }

        private void panelBuyHistory_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/html/07/01.php");
        }

        private void transHome_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/html/main/");
        }

        private void panelHome2_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/html/main/");
        }

        private void panelNoticeDetail_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/board/bbs/board.php?bo_table=notice01&sca=%EA%B3%B5%EC%A7%80%EC%82%AC%ED%95%AD");
        }

        private void panelUpdateDetail_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/board/bbs/board.php?bo_table=notice01&sca=%EC%97%85%EB%8D%B0%EC%9D%B4%ED%8A%B8");
        }

        private void panelAd_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "https://www.salesdesk.example/board/bbs/board.php?bo_table=notice01&wr_id=385");
        }

        //
        //---------------===========================================
        //
        public void DownLoad()
        {
            // Runs on the worker thread started by browser_DocumentCompleted. Controls are touched
            // only through Invoke. Any unexpected exception is swallowed so that the button is
            // still re-enabled at the end.
            try
            {
                // 버튼 사용 막기
                this.Invoke(
                    new MethodInvoker(
                        delegate () {
                            // Hides the start button for the whole update pass so the program
                            // cannot be launched while its files are being replaced.
                            btnStart.Enabled = btnStart.Visible = false;
                        }
                    )
                );

                //////////////////////////////////////////////////////////
                // 데이타셋
                ds = new DataSet("update");
                ds_client = new DataSet("client");
                ds_list = new DataSet("list");

                ////////////////////////////////////////////////////////////
                // 업데이트 체크
                if (new System.IO.FileInfo(app + "\\update.xml").Exists)
                {
                    try
                    {
                        // The local update.xml lists the file and version pairs already installed;
                        // when it is missing or unreadable, ds_client has no tables and every
                        // server file counts as new.
                        ds_client.ReadXml(app + "\\update.xml");
                    }
                    catch
                    {
                        MessageBox.Show("리스트 파일을 읽어들이지 못했습니다.");
                    }

                }

                //////////////////////////////////////////
                // 루트
                all_delete();
                // Deleting and recreating the Temp folder ensures that no leftover file from an
                // earlier pass gets copied.
                create_folder(folder);

                /////////////////////////////////////////
                // 업데이트 리스트 체크
                try
                {
                    // When the server list cannot be read, the program is started without login
                    // arguments and the launcher exits; if that start fails, the exception is
                    // swallowed and the following steps run on an empty DataSet.
                    ds.ReadXml(uri + "/update.xml");
                }
                catch
                {
                    MessageBox.Show("업데이트 서버에 접속할 수 없습니다.\n인터넷 연결 상태를 다시 한번 확인해 주십시요.", "업데이트 서버 접속 실패", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        System.Diagnostics.Process.Start(app + "\\" + strExe + ".exe", "ApplicationRun");
                        Environment.Exit(0);
                    }
                    catch { }
                }

                // The new column is string-typed, so assigning false or true stores "False" or
                // "True"; later checks compare against the text "False".
                ds.Tables[0].Columns.Add("run");
                for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
                {
                    ds.Tables[0].Rows[a]["run"] = false;
                }

                if (ds_client.Tables.Count != 0)
                {
                    for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
                    {
                        for (int b = 0; b < ds_client.Tables[0].Rows.Count; b++)
                        {
                            // A server row counts as installed only when a local row has the same
                            // file name and the same version text. For server rows (a.dll, 2) and
                            // (b.exe, 3) against local rows (a.dll, 2) and (b.exe, 2), only b.exe
                            // stays "False", so all_file becomes 1.
                            if (ds.Tables[0].Rows[a]["file"].ToString() == ds_client.Tables[0].Rows[b]["file"].ToString() &&
                                ds.Tables[0].Rows[a]["version"].ToString() == ds_client.Tables[0].Rows[b]["version"].ToString())
                            {
                                ds.Tables[0].Rows[a]["run"] = true;
                                break;
                            }
                        }
                    }
                }

                for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                {
                    if (ds.Tables[0].Rows[k]["run"].ToString() == "False")
                    {
                        all_file++;
                    }
                }

                // Nothing is downloaded, closed or copied when every server row matched.
                if (all_file != 0)
                {
                    try
                    {
                        for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
                        {
                            // Directories that would resolve outside the Temp folder, for example
                            // through "..", are skipped; the same check guards every later path
                            // built from a row.
                            if (IsUnderFolder(folder, folder + ds.Tables[0].Rows[a]["directory"].ToString()))
                            {
                                create_folder(folder + ds.Tables[0].Rows[a]["directory"].ToString());
                            }
                        }

                        for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
                        {
                            if (ds.Tables[0].Rows[a]["run"].ToString() == "False")
                            {
                                // Downloads run one after another in list order; the first failure
                                // throws out of this loop into the catch below, which abandons the
                                // whole pass.
                                file_download(ds.Tables[0].Rows[a]["file"].ToString(), ds.Tables[0].Rows[a]["directory"].ToString());
                            }
                        }

                        // The running program must be closed before its files are overwritten, so
                        // this comes after all downloads succeed and before any copy.
                        run_check();

                        for (int a = 0; a < ds.Tables[0].Rows.Count; a++)
                        {
                            // Only changed rows are copied, and only when their target stays under
                            // the application folder.
                            if (ds.Tables[0].Rows[a]["run"].ToString() == "False" &&
                                IsUnderFolder(app, app + ds.Tables[0].Rows[a]["directory"].ToString()))
                            {
                                create_folder(app + ds.Tables[0].Rows[a]["directory"].ToString());
                                copy_file(ds.Tables[0].Rows[a]["file"].ToString(), ds.Tables[0].Rows[a]["directory"].ToString());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            MessageBox.Show("업데이트 파일을 다운로드를 실패하였습니다.\n인터넷 연결 상태를 다시 한번 확인해 주십시요.", "업데이트 파일 다운로드 실패", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Clears partly downloaded files, then starts the program without
                            // login arguments and ends the launcher.
                            all_delete();
                            System.Diagnostics.Process.Start(app + "\\" + strExe + ".exe", "ApplicationRun");
                            Environment.Exit(0);
                        }
                        catch { }
                    }
                }

                // The Temp folder is removed once the copies finish, so it exists only during a
                // pass.
                all_delete();
            }
            catch { }

            // 버튼 사용 허용 (로그인으로 창이 닫혔으면 하지 않음)
            try
            {
                this.Invoke(
                    new MethodInvoker(
                        delegate () {
                            // If the form was already closed by a login, Invoke throws and the
                            // exception is swallowed.
                            btnStart.Enabled = btnStart.Visible = true;
                        }
                    )
                );
            }
            catch { }
        }

        private void copy_file(string filename, string directory)
        {
            try
            {
                // The row's directory is joined directly onto the base with no separator added,
                // and the file name follows a backslash. Both source and target must resolve under
                // their own roots or nothing is copied.
                if (!IsUnderFolder(folder, folder + directory + "\\" + filename) ||
                    !IsUnderFolder(app, app + directory + "\\" + filename))
                {
                    return;
                }
                // Overwrites the existing file; copy errors are swallowed, so a locked file is
                // silently left at its old version.
                File.Copy(folder + directory + "\\" + filename,
                    app + directory + "\\" + filename, true);
            }
            catch { }
        }

        private static bool IsUnderFolder(string baseDir, string path)
        {
            try
            {
                // GetFullPath resolves ".." and relative parts, and trailing separators are
                // removed so both sides compare in the same form.
                string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar);
                string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
                // The separator is appended before StartsWith so a sibling like "C:\App\TempOld"
                // does not count as inside "C:\App\Temp". "C:\App\Temp\..\x" resolves to
                // "C:\App\x" and returns false.
                return full.Equals(root, StringComparison.OrdinalIgnoreCase) ||
                    full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        private void all_delete()
        {
            try
            {
                // The field folder is the Temp path; recursive delete removes all of its contents,
                // and any failure is ignored.
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(folder);
                if (di.Exists)
                {
                    di.Delete(true);
                }
            }
            catch { }
        }

        private void file_download(string file_name, string point)
        {
            try
            {
                // The target must stay under the Temp folder; otherwise the row is skipped without
                // an error.
                if (!IsUnderFolder(folder, folder + point + "\\" + file_name))
                {
                    return;
                }
                WebClient webClient = new WebClient();
                // The source address uses only the file name under uri, while the target adds the
                // row's directory; a new WebClient is created for each file.
                webClient.DownloadFile(uri + file_name, folder + point + "\\" + file_name);
            }
            catch
            {
                // Rethrowing lets DownLoad's outer catch show the failure message and fall back to
                // launching the old version.
                throw;
            }
        }

        private void create_folder(string folder_name)
        {
            try
            {
                // Directory.CreateDirectory also creates missing parent folders.
                if (!Directory.Exists(folder_name))
                {
                    Directory.CreateDirectory(folder_name);
                }
            }
            catch { }
        }

        private void run_check()
        {
            try
            {
                // Process names carry no ".exe", so they are compared directly with strExe.
                processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    if (process.ProcessName == strExe)
                    {
                        if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("지금 프로그램이 실행중입니다. 업데이트를 할려면 프로그램을 종료해야 합니다.\n" +
                            "저장하지 않은 내용이 있다면 지금 저장하고 '예'를 선택해주십시요.\n" +
                            "지금종료하시겠습니까?", "경고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            // Answering Yes kills that instance; No ends the whole launcher,
                            // leaving files downloaded but not copied until Temp is cleared on the
                            // next pass.
                            process.Kill();
                        }
                        else
                        {
                            Environment.Exit(0);
                        }
                    }
                }
            }
            catch { }
        }

        private void Load_mdb()
        {
            // 클라이언트
            ds_probe = new DataSet();
            if (new System.IO.FileInfo((Application.StartupPath + "\\probe.xml")).Exists)
            {
                // The office element written by WriteDefaultProbeXml has attributes plus text
                // content; ReadXml places that text in a column named office_Text.
                ds_probe.ReadXml(Application.StartupPath + "\\probe.xml");

                try
                {
                    // basic/select holds the num attribute of the office row in use; the first
                    // matching row supplies the database path.
                    string officenum = ds_probe.Tables["basic"].Rows[0]["select"].ToString();
                    foreach (DataRow wrow in ds_probe.Tables["office"].Rows)
                    {
                        if (wrow["num"].ToString() == officenum)
                        {
                            mdbpoint = wrow["office_Text"].ToString();
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    classException.exception(e.ToString());
                }
            }

            // Reached when probe.xml is missing or names no usable office. The default path is the
            // startup folder, and a fresh probe.xml pointing at it is written, replacing any
            // existing file.
            if (mdbpoint == "")
            {
                mdbpoint = Application.StartupPath + "\\office.mdb";
                // The default file uses select "1" and an office with num "1", so the next start
                // resolves mdbpoint from it.
                WriteDefaultProbeXml();
            }

            // Repeats until a database opens and both queries succeed. A user who cancels the
            // folder picker ends the process in default_setting.
            while (true)
            {
                // 기본 db가 없는 경우
                if (!new System.IO.FileInfo(mdbpoint).Exists)
                {
                    // 단 처음 프로그램을 시작하는 경우는 제외
                    if (mdbpoint != "")
                    {
                        // mdbpoint is always non-empty here, so the message is shown before every
                        // folder prompt.
                        frmOffieMessage frm = new frmOffieMessage(mdbpoint);
                        frm.ShowDialog();
                    }

                    // Asks for a new folder, stores folder\office.mdb in mdbpoint and probe.xml,
                    // and loops to test it.
                    default_setting();
                }
                else
                {
                    try
                    {
                        // Opens conn and comm, which stay open for DbUserLogin when the start
                        // button is pressed.
                        OledbConnect();

                        // Slots are company name, representative, two address lines, admin ID and
                        // admin password; the two address lines are joined with no separator for
                        // painting.
                        string[] arrResult = this.DbCompanyInfo();
                        strCompanyName = arrResult[0];
                        strPersonName = arrResult[1];
                        strAddress = arrResult[2] + arrResult[3];
                        strAdminId = arrResult[4];
                        strAdminPass = arrResult[5];
                        // A login flag of "1" hides panelNoLogin, which sits on top of the ID and
                        // password boxes, so they become reachable and btnStart_Click checks
                        // credentials instead of launching directly.
                        if (this.DbLoginCheck() == "1")
                        {
                            this.panelNoLogin.Visible = false;
                        }
                    }
                    catch (Exception e)
                    {
                        classException.exception(e.ToString());
                        // The connection is closed before retrying, because the next pass calls
                        // OledbConnect again and replaces conn.
                        if (conn != null)
                        {
                            conn.Close();
                        }
                        frmOffieMessage frm = new frmOffieMessage(mdbpoint);
                        frm.ShowDialog();
                        default_setting();
                        continue;
                    }
                    // Leaves the loop only after success.
                    break;
                }
            }
            // Shows the start button even before any update pass; DownLoad hides it again while it
            // runs.
            btnStart.Visible = true;
        }

        private void OledbConnect()
        {
            // Jet 4.0 opens a password-protected .mdb at the mdbpoint path.
            String strConnection = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=MDB_PASSWORD_PLACEHOLDER;Data Source=" + mdbpoint + ";";
            conn = new OleDbConnection(strConnection);
            comm = new OleDbCommand();
            comm.Connection = conn;
            conn.Open();
        }

        private string DbLoginCheck()
        {
            try
            {
                // Reads the login flag from Admin. An error or a null result, which makes ToString
                // throw, yields "0", meaning no login.
                comm.CommandText = "select login from Admin";
                return comm.ExecuteScalar().ToString();
            }
            catch
            {
            }
            return "0";
        }

        private string[] DbCompanyInfo()
        {
            /*
            [사업장명, 대표자, 주소1, 주소2] [aid, apass]
            */
            String[] array = new String[]{ "", "", "", "", "", "" };

            // When Admin has several rows, the last row read wins; when it has none, all six slots
            // stay empty strings.
            comm.CommandText = "select company_name, president, address1, address2, aid, apass from Admin";
            OleDbDataReader read = comm.ExecuteReader();
            // Errors from ExecuteReader are not caught here and reach Load_mdb's catch, which
            // starts the folder prompt.
            while (read.Read())
            {
                try
                {
                    array[0] = read["company_name"].ToString();
                    array[1] = read["president"].ToString();
                    array[2] = read["address1"].ToString();
                    array[3] = read["address2"].ToString();
                    array[4] = read["aid"].ToString();
                    array[5] = read["apass"].ToString();
                }
                catch (Exception ex)
                {
                    classException.exception(ex.ToString());
                }
            }
            read.Close();
            return array;
        }

        private int DbUserLogin()
        {
            int userNum = -1;
            try
            {
                // comm is shared, so parameters from an earlier attempt must be removed before new
                // ones are added.
                comm.Parameters.Clear();
                // OleDb binds parameters by position, not by name, so these two must be added in
                // the same order as @id and @pass appear in the query.
                comm.Parameters.AddWithValue("@id", this.tbId.Text.Trim());
                comm.Parameters.AddWithValue("@pass", this.tbPass.Text.Trim());
                comm.CommandText = "select num from Users where uname=@id and upass=@pass";
                OleDbDataReader read = comm.ExecuteReader();
                while (read.Read())
                {
                    try
                    {
                        // Input is trimmed before matching. When several users match, the last one
                        // read wins; no match or any error leaves -1.
                        userNum = Convert.ToInt32(read[0].ToString());
                    }
                    catch (Exception ex)
                    {
                        classException.exception(ex.ToString());
                    }
                }
                read.Close();
            }
            catch (Exception ex)
            {
                classException.exception(ex.ToString());
            }
            // Sets the field as well as returning it; btnStart_Click assigns the return value to
            // the same field.
            this.intUserNum = userNum;
            return userNum;
        }

        private void WriteDefaultProbeXml()
        {
            // Creates or overwrites probe.xml in the startup folder with default settings for the
            // main program; only basic/select and the office element are read by the launcher
            // itself.
            XmlTextWriter textWritingElement = new XmlTextWriter(Application.StartupPath + "\\probe.xml", null);
            textWritingElement.Formatting = Formatting.Indented;
            textWritingElement.WriteStartDocument();
            textWritingElement.WriteStartElement("probe");
            textWritingElement.WriteStartElement("basic");
            textWritingElement.WriteElementString("dot", "0");
            textWritingElement.WriteElementString("stock", "1");
            textWritingElement.WriteElementString("backup", "True");
            textWritingElement.WriteElementString("stamp", "");
            textWritingElement.WriteElementString("message", "1");
            // Must match the office num attribute written below so Load_mdb and default_setting
            // find the default office.
            textWritingElement.WriteElementString("select", "1");
            textWritingElement.WriteElementString("taxdefault", "0");
            textWritingElement.WriteElementString("tax_add", "True");
            textWritingElement.WriteElementString("auto_card_amount", "True");
            textWritingElement.WriteElementString("dot_unit", "0");
            textWritingElement.WriteElementString("dot_price", "0");
            textWritingElement.WriteElementString("dot_process_unit", "0");
            textWritingElement.WriteElementString("dot_process_price", "0");
            textWritingElement.WriteElementString("show_stock", "True");
            textWritingElement.WriteElementString("search_lang", "0");
            textWritingElement.WriteElementString("search_pcode", "True");
            textWritingElement.WriteElementString("search_pname", "True");
            textWritingElement.WriteElementString("search_pbacode", "True");
            textWritingElement.WriteElementString("search_standard", "True");
            textWritingElement.WriteElementString("search_dstandard", "True");
            textWritingElement.WriteEndElement();
            textWritingElement.WriteStartElement("print");
            textWritingElement.WriteElementString("top", "15");
            textWritingElement.WriteElementString("buttom", "15");
            textWritingElement.WriteElementString("left", "15");
            textWritingElement.WriteElementString("right", "15");
            textWritingElement.WriteElementString("margin_top", "5");
            textWritingElement.WriteElementString("margin_left", "5");
            textWritingElement.WriteElementString("first", " ");
            textWritingElement.WriteElementString("second", " ");
            textWritingElement.WriteElementString("third", " ");
            textWritingElement.WriteElementString("force", " ");
            textWritingElement.WriteElementString("fifth", " ");
            textWritingElement.WriteElementString("preview", "True");
            textWritingElement.WriteElementString("vertical", "False");
            textWritingElement.WriteElementString("autocash", "False");
            textWritingElement.WriteElementString("colors", "True");
            textWritingElement.WriteElementString("billalert", "False");
            textWritingElement.WriteElementString("remainunit", "False");
            textWritingElement.WriteElementString("limitprice", "False");
            textWritingElement.WriteElementString("stackprice", "True");
            textWritingElement.WriteElementString("exitcheck", "True");
            textWritingElement.WriteElementString("business_sum_visible", "True");
            textWritingElement.WriteEndElement();
            textWritingElement.WriteStartElement("office");
            textWritingElement.WriteAttributeString("num", "1");
            textWritingElement.WriteAttributeString("name", "기본사업장");
            // The database path is written as the office element's text, which ReadXml later
            // exposes as office_Text.
            textWritingElement.WriteString(mdbpoint);
            textWritingElement.WriteEndElement();
            textWritingElement.WriteStartElement("tran");
            textWritingElement.WriteElementString("tranremain1", "True");
            textWritingElement.WriteElementString("tranremain2", "True");
            textWritingElement.WriteElementString("tranremain3", "True");
            textWritingElement.WriteElementString("tranuser", "True");
            textWritingElement.WriteElementString("tranpage", "True");
            textWritingElement.WriteElementString("trantax", "True");
            textWritingElement.WriteElementString("tranpreview", "True");
            textWritingElement.WriteElementString("trantool", "True");
            textWritingElement.WriteElementString("trannumber", "True");
            textWritingElement.WriteElementString("tranresult", "0");
            textWritingElement.WriteElementString("tranaccepter", "True");
            textWritingElement.WriteElementString("tranmemocheck", "False");
            textWritingElement.WriteElementString("tranmemo", " ");
            textWritingElement.WriteElementString("tranfont", "굴림");
            textWritingElement.WriteElementString("p_code", "0.5");
            textWritingElement.WriteElementString("p_name", "2.5");
            textWritingElement.WriteElementString("p_stan", "6.0");
            textWritingElement.WriteElementString("p_dstan", "50.0");
            textWritingElement.WriteElementString("p_unit", "7.5");
            textWritingElement.WriteElementString("p_count", "9.5");
            textWritingElement.WriteElementString("p_price", "12.0");
            textWritingElement.WriteElementString("p_gong", "14.5");
            textWritingElement.WriteElementString("p_tax", "16.5");
            textWritingElement.WriteElementString("p_memo", "17.5");
            textWritingElement.WriteElementString("taxpreview", "True");
            textWritingElement.WriteElementString("taxtool2", "True");
            textWritingElement.WriteElementString("taxtool", "True");
            textWritingElement.WriteElementString("taxnumber", "True");
            textWritingElement.WriteElementString("taxitem", "0");
            textWritingElement.WriteElementString("taxfont", "굴림");
            textWritingElement.WriteElementString("alllistfont", "굴림");
            textWritingElement.WriteElementString("alllistfontsize", "9");
            textWritingElement.WriteEndElement();
            textWritingElement.WriteStartElement("barcode");
            textWritingElement.WriteElementString("sunit1", "2");
            textWritingElement.WriteElementString("sunit2", "2");
            textWritingElement.WriteElementString("sofficenum", "0");
            textWritingElement.WriteElementString("soffice", " ");
            textWritingElement.WriteElementString("sbarcode", "0");
            textWritingElement.WriteElementString("sadd", "0");
            textWritingElement.WriteElementString("bunit1", "0");
            textWritingElement.WriteElementString("bunit2", "0");
            textWritingElement.WriteElementString("bofficenum", "0");
            textWritingElement.WriteElementString("boffice", " ");
            textWritingElement.WriteElementString("bbarcode", "0");
            textWritingElement.WriteElementString("badd", "0");
            textWritingElement.WriteEndElement();
            textWritingElement.WriteEndElement();
            // Close flushes the file; without it probe.xml could be left incomplete on disk.
            textWritingElement.Close();
        }

        private void default_setting()
        {
            try
            {
                // This local folder is the picker dialog and hides the Temp path field of the same
                // name inside this method.
                FolderBrowserDialog folder = new FolderBrowserDialog();
                folder.RootFolder = Environment.SpecialFolder.Desktop;
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    DataSet ds = new DataSet("config");
                    ds.ReadXml(Application.StartupPath + "\\probe.xml");
                    for (int k = 0; k < ds.Tables["office"].Rows.Count; k++)
                    {
                        // Only the office row named by basic/select gets the new path, so other
                        // offices in probe.xml keep their paths.
                        if (ds.Tables["basic"].Rows[0]["select"].ToString() == ds.Tables["office"].Rows[k]["num"].ToString())
                        {
                            ds.Tables["office"].Rows[k]["office_Text"] = folder.SelectedPath + "\\office.mdb";
                        }
                    }
                    // The database file name is fixed, so choosing "D:\Data" gives
                    // "D:\Data\office.mdb" whether or not it exists yet; Load_mdb's loop checks it
                    // next.
                    mdbpoint = folder.SelectedPath + "\\office.mdb";
                    ds.WriteXml(Application.StartupPath + "\\probe.xml");
                }
                else
                {
                    // Cancelling the picker ends the process, which is the only way out of
                    // Load_mdb's loop without a working database.
                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                classException.exception(e.ToString());
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /////////////////클라우드 버전
        ////////////////////////////////////////////////////////////////////////////////////////
        private void load_office_db()
        {
            String cslogin = "sollerex2015Cloud.bin";
            string identifier = "";

            // Without the .bin file there is no account identifier, so the no-login panel and
            // start button are shown and no database is opened.
            if (new System.IO.FileInfo(Application.StartupPath + "\\" + cslogin).Exists)
            {
                DataSet ds_login = new DataSet();
                ds_login.ReadXml(Application.StartupPath + "\\" + cslogin);
                identifier = ds_login.Tables["registry"].Rows[0]["wid_value"].ToString();
            }
            else
            {
                this.panelNoLogin.Visible = this.btnStart.Visible = true;
                return;
            }

            // This fixed default identifier is handled like a missing file: no account lookup,
            // direct launch only.
            if (identifier == "sollerex")
            {
                this.panelNoLogin.Visible = this.btnStart.Visible = true;
                return;
            }

            // The account list from company_list is expected to hold num, db_name, cloud, ip and
            // port columns, which the steps below read.
            DbMysql db = new DbMysql();
            db.connect();

            // 월정액 사용자 목록
            DataTable result = db.company_list(identifier);

            string officenum = "";

            ds_probe = new DataSet();
            if (new System.IO.FileInfo((Application.StartupPath + "\\probe.xml")).Exists)
            {
                ds_probe.ReadXml(Application.StartupPath + "\\probe.xml");

                try
                {
                    officenum = ds_probe.Tables["basic"].Rows[0]["select"].ToString();
                }
                catch (Exception e)
                {
                    classException.exception(e.ToString());
                }
            }

            // Without a stored office selection, the account list is not used and the no-login
            // mode is chosen.
            if (officenum == "")
            {
                db.disconnect();
                this.panelNoLogin.Visible = this.btnStart.Visible = true;
                return;
            }

            // 클라우드 데이타 베이스 명을 가져온다.
            foreach (DataRow wrow in result.Rows)
            {
                // There is no break here, so when several rows share the selected num, the last
                // one supplies the database details.
                if (wrow["num"].ToString() == officenum)
                {
                    mdbpoint = wrow["db_name"].ToString();

                    databaseType = wrow["cloud"].ToString().ToUpper();
                    databaseIp = wrow["ip"].ToString();
                    databasePort = wrow["port"].ToString();
                }
            }

            // The list connection is released here; the tenant database is opened separately by
            // MysqlConnect.
            db.disconnect();
            db = null;

            // 마지막으로 사용한 사업장이 없고 월정액 사용자가 있는 경우 기존 월정액
            if (mdbpoint == "" && result.Rows.Count > 0)
            {
                // When the stored selection matches no row but the account has rows, the first row
                // is used and its num is written back as the new selection. The basic table exists
                // here because a non-empty officenum could only come from it.
                mdbpoint = result.Rows[0]["db_name"].ToString();

                databaseType = result.Rows[0]["cloud"].ToString().ToUpper();
                databaseIp = result.Rows[0]["ip"].ToString();
                databasePort = result.Rows[0]["port"].ToString();

                ds_probe.Tables["basic"].Rows[0]["select"] = result.Rows[0]["num"];
                ds_probe.WriteXml(Application.StartupPath + "\\probe.xml");
            }

            // An empty type means no row was chosen, so no database can be opened.
            if (databaseType == "")
            {
                this.panelNoLogin.Visible = this.btnStart.Visible = true;
                return;
            }

            // 서버 타입 ASP / KT / AWS
            switch (databaseType)
            {
                // KT 클라우드
                case "KT":
                    // Both named cloud types build the same creator with the row's host and port;
                    // any other non-empty type falls to the default creator, which takes only the
                    // database name.
                    DB_Create_AWS create = new DB_Create_AWS(mdbpoint, databaseIp, databasePort);
                    create.MakeDatabase();
                    break;
                // AWS 클라우드
                case "AWS":
                    DB_Create_AWS create2 = new DB_Create_AWS(mdbpoint, databaseIp, databasePort);
                    create2.MakeDatabase();
                    break;
                // ASP 클라우드
                default:
                    DB_Create_ASP create3 = new DB_Create_ASP(mdbpoint);
                    create3.MakeDatabase();
                    break;
            }

            try
            {
                // A connection or query failure below is logged and switches to the no-login mode
                // instead of stopping the launcher.
                MysqlConnect();

                string[] arrResult = this.DbCompanyInfoCloud();
                strCompanyName = arrResult[0];
                strPersonName = arrResult[1];
                strAddress = arrResult[2] + arrResult[3];
                strAdminId = arrResult[4];
                strAdminPass = arrResult[5];
                // As in the local edition, "1" hides the panel covering the ID and password boxes;
                // the start button is shown here as well.
                if (this.DbLoginCheckCloud() == "1")
                {
                    this.panelNoLogin.Visible = false;
                    btnStart.Visible = true;
                }
            }
            catch (Exception e)
            {
                classException.exception(e.ToString());
                this.panelNoLogin.Visible = this.btnStart.Visible = true;
                return;
            }
        }
        private void MysqlConnect()
        {
            // The default string targets the central server named in configuration with shared
            // tenant credentials. The two named cloud types replace it with the row's host and
            // port and use the database name as the user name: db_name "t01" on port 3306 gives
            // Database=t01, UserName=t01 and Port=3306.
            String strConnection = "SERVER=" + ConfigurationManager.AppSettings["CentralServer"] + ";Database=" + mdbpoint + ";Uid=" + ConfigurationManager.AppSettings["TenantUser"] + ";Pwd=" + ConfigurationManager.AppSettings["TenantPassword"] + ";charset=utf8;";
            if (databaseType == "KT")
            {
                strConnection = string.Format("Host={0};Database={1};UserName={2};Password={3};Port={4};charset=utf8;allow user variables=true;", databaseIp, mdbpoint, mdbpoint, ConfigurationManager.AppSettings["TenantPassword"], databasePort);
            }
            if (databaseType == "AWS")
            {
                strConnection = string.Format("Host={0};Database={1};UserName={2};Password={3};Port={4};charset=utf8;allow user variables=true;", databaseIp, mdbpoint, mdbpoint, ConfigurationManager.AppSettings["TenantPassword"], databasePort);
            }
            Myconn = new MySqlConnection(strConnection);
            Mycomm = new MySqlCommand();
            Myadapter = new MySqlDataAdapter();
            Mycomm.Connection = Myconn;
            // The connection stays open for DbUserLoginCloud at login time and is closed in
            // frmLauncher_FormClosed.
            Myconn.Open();
        }

        private string DbLoginCheckCloud()
        {
            try
            {
                Mycomm.CommandText = "select login from Admin";
                // Same rule as DbLoginCheck: an error or a null value yields "0".
                return Mycomm.ExecuteScalar().ToString();
            }
            catch
            {
            }
            return "0";
        }

        private string[] DbCompanyInfoCloud()
        {
            /*
            [사업장명, 대표자, 주소1, 주소2] [aid, apass]
            */
            String[] array = new String[] { "", "", "", "", "", "" };

            Mycomm.CommandText = "select company_name, president, address1, address2, aid, apass from Admin";
            // Same slot layout and last-row-wins behaviour as DbCompanyInfo; reader errors reach
            // load_office_db's catch.
            MySqlDataReader read = Mycomm.ExecuteReader();
            while (read.Read())
            {
                try
                {
                    array[0] = read["company_name"].ToString();
                    array[1] = read["president"].ToString();
                    array[2] = read["address1"].ToString();
                    array[3] = read["address2"].ToString();
                    array[4] = read["aid"].ToString();
                    array[5] = read["apass"].ToString();
                }
                catch (Exception ex)
                {
                    classException.exception(ex.ToString());
                }
            }
            read.Close();
            return array;
        }

        private int DbUserLoginCloud()
        {
            int userNum = -1;
            try
            {
                Mycomm.Parameters.Clear();
                // MySQL Connector binds these by name, so their order does not matter here, unlike
                // the OleDb version.
                Mycomm.Parameters.AddWithValue("@id", this.tbId.Text.Trim());
                Mycomm.Parameters.AddWithValue("@pass", this.tbPass.Text.Trim());
                Mycomm.CommandText = "select num from Users where uname=@id and upass=@pass";
                MySqlDataReader read = Mycomm.ExecuteReader();
                while (read.Read())
                {
                    try
                    {
                        userNum = Convert.ToInt32(read[0].ToString());
                    }
                    catch (Exception ex)
                    {
                        classException.exception(ex.ToString());
                    }
                }
                read.Close();
            }
            catch (Exception ex)
            {
                classException.exception(ex.ToString());
            }
            // Returns -1 when no row matches or the query fails, which btnStart_Click counts as a
            // failed attempt unless the admin or master pair matched.
            this.intUserNum = userNum;
            return userNum;
        }

        private void frmLauncher_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only the connection opened by the active edition is non-null; each is closed only
            // when it is still open.
            if (conn != null && conn.State == System.Data.ConnectionState.Open)
            {
                conn.Close();
            }

            if (Myconn != null && Myconn.State == System.Data.ConnectionState.Open)
            {
                Myconn.Close();
            }
        }

        private void panelCompanyInfo_Paint(object sender, PaintEventArgs e)
        {
            // Right alignment makes each string end at the panel's inner right edge.
            sf.Alignment = StringAlignment.Far;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawString(this.strCompanyName, this.ft, this.br, new RectangleF(8.0f, 30.0f, 190.0f, 12.0f), sf);
            e.Graphics.DrawString(this.strPersonName, this.ft, this.br, new RectangleF(8.0f, 48.0f, 190.0f, 12.0f), sf);
            // The first two rectangles are one line high; the address rectangle is 73 units tall,
            // so long addresses wrap onto several lines within the 190-unit width.
            e.Graphics.DrawString(this.strAddress, this.ft, this.br, new RectangleF(8.0f, 66.0f, 190.0f, 73.0f), sf);
        }
    }
}
