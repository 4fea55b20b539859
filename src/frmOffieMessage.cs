using System.Windows.Forms;

namespace update2
{
    /// <summary>
    /// 사업장 데이터베이스가 없거나 열 수 없을 때 알림 (다음에 폴더 선택)
    /// </summary>
    public partial class frmOffieMessage : Form
    {
        public frmOffieMessage(string mdbpoint)
        {
            InitializeComponent();
            this.lblMessage.Text = "사업장 데이터베이스를 찾을 수 없거나 열 수 없습니다.\n\n" + mdbpoint +
                "\n\n확인을 누른 뒤 데이터베이스(office.mdb)가 있는 폴더를 선택해 주십시요.";
        }
    }
}
