/*
 * Holds six public string fields describing an update; the empty constructor leaves each field
 * null.
 */
using System.Net.Sockets;
using System.Windows.Forms;


namespace LiveUpdate
{
    public class Get_UpdateInfo
    {
        public string UpdateType;
        public string UpdateDes;
        public string UpdateVer;
        public string UpdateDate;
        public string UpdateUrl;
        public string sxSettingXML;

        public Get_UpdateInfo()
        {
           
        }
       
    }
}
