/*
 * Persists OAuth request and access tokens as XML files in a fixed subfolder of the user's roaming
 * application-data folder, one file per token kind, and keeps the last token seen in a field. The
 * constructor must run first because it creates that folder. The save methods set the field and
 * overwrite the file, and any write error propagates to the caller. The get methods return null on
 * any read or deserialization failure, such as a missing file.
 */
using System;
using DevDefined.OAuth.Framework;

namespace DevDefined.OAuth.Storage.Basic
{
    class MyTokenRepository : ITokenRepository
    {
        /// <summary>
        /// Last request token saved or read; GetRequestToken always reads the file and updates this
        /// field only when deserialization succeeds.
        /// </summary>
        RequestToken _requestToken;
        /// <summary>
        /// Cached access token: once it is set by a save or a successful read, GetAccessToken
        /// returns it without touching the file.
        /// </summary>
        AccessToken _accessToken;
        string myFolder; 
        public MyTokenRepository()
        {
            myFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TransactionImporter");
            if (!System.IO.Directory.Exists(myFolder))
            {
                System.IO.Directory.CreateDirectory(myFolder);                
            }
        }
        public RequestToken GetRequestToken()
        {
            try
            {
                string file = System.IO.Path.Combine(myFolder, "requestToken.txt");
                System.Xml.Serialization.XmlSerializer objects = new System.Xml.Serialization.XmlSerializer(typeof(RequestToken));
                System.IO.StreamReader reader = new System.IO.StreamReader(file);
                _requestToken = (RequestToken)objects.Deserialize(reader);
                reader.Close();
                reader.Dispose();
                return _requestToken;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The field is set before the write, so it holds the new token even if writing then
        /// throws.
        /// </summary>
        public void SaveRequestToken(RequestToken requestToken)
        {
            _requestToken = requestToken;
            string file = System.IO.Path.Combine(myFolder, "requestToken.txt");
            System.Xml.Serialization.XmlSerializer objects = new System.Xml.Serialization.XmlSerializer(typeof(RequestToken));
            System.IO.StreamWriter writer = new System.IO.StreamWriter(file);
            objects.Serialize(writer, _requestToken);
            writer.Close();
            writer.Dispose();
        }

        public AccessToken GetAccessToken()
        {
            try
            {
                // The cache takes priority, so a file changed on disk after the first load is not
                // seen by this instance.
                if (_accessToken != null)
                {
                    return _accessToken;
                }
                string file = System.IO.Path.Combine(myFolder, "accessToken.txt");
                System.Xml.Serialization.XmlSerializer objects = new System.Xml.Serialization.XmlSerializer(typeof(AccessToken));
                using (System.IO.StreamReader reader = new System.IO.StreamReader(file))
                {
                    _accessToken = (AccessToken)objects.Deserialize(reader);
                    reader.Close();
                    reader.Dispose();
                    return _accessToken;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SaveAccessToken(AccessToken accessToken)
        {
            _accessToken = accessToken;
            string file = System.IO.Path.Combine(myFolder, "accessToken.txt");
            System.Xml.Serialization.XmlSerializer objects = new System.Xml.Serialization.XmlSerializer(typeof(AccessToken));
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(file))
            {
                objects.Serialize(writer, _accessToken);
                writer.Close();                
                writer.Dispose();
            }
        }
    }
}
