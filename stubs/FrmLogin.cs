// Stand-in for the login screen, which is not in this repository: it only holds who is signed
// in. No one signs in here, so UserId stays null and LoginUserID 0.
namespace FATCA_Return
{
    public class FrmLogin
    {
        public static string UserId;
        public static int LoginUserID;
    }
}
