/*
 * Static helpers that write and read small text files in a platform-chosen folder, and read text
 * assets from Resources. Every file call resolves its path through GetPathForDocumentsFile.
 * Exceptions are caught inside each method: Write logs them, Read and ResourcesRead return null,
 * and Exists logs and returns false. Callers therefore check for null instead of catching.
 */
using UnityEngine;
using System.IO;
using System;

namespace TELRINIA {
    public class BaseFile : MonoBehaviour {
        public static void Write( string a_szFileName, string a_szData )
        {
            try
            {
                string pathString = GetPathForDocumentsFile(a_szFileName);

                // FileMode.Create replaces any existing file, so the file holds only a_szData and
                // a line break.
                FileStream tFileStream = new FileStream( pathString, FileMode.Create, FileAccess.Write );
                StreamWriter tStreamWriter = new StreamWriter( tFileStream );
                tStreamWriter.WriteLine( a_szData );
                // Closing the writer flushes its buffered text into the file.
                tStreamWriter.Close();
                tFileStream.Close();
            }
            catch ( System.Exception a_eException )
            {
                Debug.LogError( "Write Error : " + a_eException.ToString() );
            }
        }

        public static string Read( string a_szFileName )
        {
            try
            {
                string pathString = GetPathForDocumentsFile(a_szFileName);
                if ( System.IO.File.Exists(pathString) )
                {
                    FileStream tFileStream = new FileStream( pathString, FileMode.Open, FileAccess.Read );
                    StreamReader tStreamReader = new StreamReader( tFileStream );

                    string tData = null;
                    // Only the first line is returned, so multi-line data comes back cut short; an
                    // empty file gives null.
                    tData = tStreamReader.ReadLine();

                    tStreamReader.Close();
                    tFileStream.Close();

                    return tData;
                }
                else
                {
                    Debug.Log( "Cant Find a_szFileName : " + a_szFileName + ", path : " + pathString );
                }
            }
            catch ( Exception )
            {
            }
            return null;
        }

        public static bool Exists( string a_szFileName )
        {
            try
            {
                string pathString = GetPathForDocumentsFile(a_szFileName);
                if ( System.IO.File.Exists(pathString) )
                    return true;
            }
            catch ( Exception a_eException )
            {
                Debug.LogError( a_eException.Message );
            }
            return false;
        }

        public static string ResourcesRead( string a_szFileName )
        {
            try
            {
                // a_szFileName is a path inside Resources with no extension; a missing asset gives
                // null.
                TextAsset tTextAsset = ( TextAsset )Resources.Load( a_szFileName, typeof(TextAsset) );
                if ( tTextAsset )
                    return tTextAsset.text;
            }
            catch ( System.Exception )
            {
            }

            return null;
        }

        public static string GetPathForDocumentsFile(string a_szFileName) 
        {
            if (Application.platform == RuntimePlatform.Android) 
            {
                string path = Application.persistentDataPath;
                // Drops the last path segment, so files go in the parent folder; for example,
                // /a/b/files becomes /a/b.
                path = path.Substring(0, path.LastIndexOf('/'));
                return System.IO.Path.Combine(path, a_szFileName);
            } 
            else if (Application.platform == RuntimePlatform.IPhonePlayer) 
            {	
                // Files go in the Documents folder under the personal folder.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                return System.IO.Path.Combine(System.IO.Path.Combine(path, "Documents"), a_szFileName);
            } 
            else 
            {
                // plugins이나 jar파일 변경시 같이 복사되는 Data폴더 문제로 경로 변경.
                string path = Application.dataPath;
                // Files go in the folder that contains Application.dataPath.
                path = path.Substring(0, path.LastIndexOf('/'));
                return System.IO.Path.Combine(path, a_szFileName);
            }
        }
    }
}
