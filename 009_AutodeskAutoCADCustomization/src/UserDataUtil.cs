namespace Autodesk.AutoCAD.Customization
{
    public class UserDataUtil
    {
        /// <summary>
        /// Buffer capacity in characters passed to the native call, larger than the classic
        /// 260-character Windows limit.
        /// </summary>
        private const int MAX_PATH = 512;
        [System.Runtime.InteropServices.DllImport("userdata.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, EntryPoint = "GetACADUserDataCacheLangPath")]
        private extern static uint GetACADUserDataCacheLangPath(System.Text.StringBuilder szACADUserDataCachePath, System.Text.StringBuilder szACADUserDataCacheLangPath, uint size);

        /// <summary>
        /// Gets the inital customization file.<br/>
        /// The path returned has one of 3 formats.<br/>
        /// 1. The path to the customization file in the roaming user data cache.<br/>
        /// 2. The path to the customization file in the language data cache.<br/>
        /// 3. Empty, if there is not customization for the specified file name.
        /// </summary>
        /// <param name="szfilename">The szfilename.</param>
        /// <returns>
        /// A path to customization file.
        /// </returns>
        public static string GetOriginalCustomizationFile(string szfilename)
        {
            System.Text.StringBuilder szACADRoamingUserDataCachePath = new System.Text.StringBuilder(MAX_PATH);
            System.Text.StringBuilder szACADLanguageDataCachePath = new System.Text.StringBuilder(MAX_PATH);
            string Support = @"\Support\";
            // The native call fills both buffers in one go, each capped at MAX_PATH characters;
            // its return value is not checked.
            GetACADUserDataCacheLangPath(szACADRoamingUserDataCachePath, szACADLanguageDataCachePath, MAX_PATH);
            // The separator begins with a backslash, so the cache paths are expected to lack a
            // trailing one; a filename of "acad.cuix" gives "...\Support\acad.cuix".
            szACADRoamingUserDataCachePath.Append(Support + szfilename);
            // The roaming copy wins over the language copy when both exist.
            if (System.IO.File.Exists(szACADRoamingUserDataCachePath.ToString()))
            {
                return szACADRoamingUserDataCachePath.ToString();
            }
            else
            {
                szACADLanguageDataCachePath.Append(Support + szfilename);
                if (System.IO.File.Exists(szACADLanguageDataCachePath.ToString()))
                {
                    return szACADLanguageDataCachePath.ToString();
                }
                // Neither location holds the file, so callers must test for an empty string rather
                // than null.
                return string.Empty;
            }
        }
    }
}
