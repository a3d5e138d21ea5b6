/*
 * Base class whose only state is the public int field cVer.
 */
namespace BMS
{
    public class SettingBase
    {
        public int cVer;

        public SettingBase()
        {
        }
    }

}
