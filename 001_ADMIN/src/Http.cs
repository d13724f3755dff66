using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace ADMIN
{
    /// <summary>
    /// Plain web GET and POST helpers. On any failure they log the exception and return an empty
    /// string, so an empty body and an error look the same to the caller.
    /// </summary>
    public class HTTP
    {
        /*
        ZWRACA POPRAWNIE ADRES URL - W RAZIE POTRZEBY SPRAWDZA HTTP:// na czole i jeżeli nie ma dodaje
        */
        public static string CHECK_HTTP_URL(string URL)
        {
            try
            {
                if (!PROCKI.textIsEmptyOrWhite(URL))
                {
                    if (!URL.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !URL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        URL = PROCKI.removeBeginBackslashesAndSlashes(PROCKI.removeBeginChar(URL, ':'));
                        URL = "http://" + URL;
                    }
                }
            }
            catch (Exception e)
            {
                Log.AddException(e);
            }
            return URL;
        }

        public static string GET(string URL)
        {
            try
            {
                URL = CHECK_HTTP_URL(URL);
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(URL);
                // GetResponse throws on error status codes, so those end in the catch and return
                // "".
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                // Get the stream containing all content returned by the requested server.
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // Read the content fully up to the end; both are closed also when it fails.
                    string jsonResponse = reader.ReadToEnd();
                    // Return the content to the caller.
                    return jsonResponse;
                }
            }
            catch (Exception e)
            {
                Log.AddException(e);
            }
            return "";
        }

        /// <summary>
        /// Funkcja wysyla zapytanie POST stworzone w oparciu o zmienna POST_DATA i innymi info 
        /// a następnie zwraca odpowiedz serwera
        /// </summary>
        public static string POST(string URL, string POST_DATA)
        {

            try
            {
                URL = CHECK_HTTP_URL(URL);

                WebRequest objRequest;
                objRequest = WebRequest.Create(URL);
                objRequest.Method = "POST";

                //tworzymy tablice bajtow z zapytaniem
                byte[] lbPostBuffer = System.Text.Encoding.UTF8.GetBytes(POST_DATA);

                //ustawiamy wlasciwosci zwiazane wysylaniem zapytania 
                objRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength has to be set before GetRequestStream. The body stream must be
                // closed before GetResponse sends the request.
                objRequest.ContentLength = lbPostBuffer.Length;

                //pobieramy strumien dzieki ktoremu wyslemy
                using (Stream objPostData = objRequest.GetRequestStream())
                    objPostData.Write(lbPostBuffer, 0, lbPostBuffer.Length);

                //tworzymy obiekt response
                using (WebResponse objResponse = objRequest.GetResponse())
                //pobieramy strumien zawierajacy odpowiedz serwera
                using (Stream receiveStream = objResponse.GetResponseStream())
                //rezultat odczytujemy za pomoca StreamReader 
                using (StreamReader readStream = new StreamReader(receiveStream))
                {
                    //zasoby sa zamykane rowniez przy bledzie
                    string Response = readStream.ReadToEnd();
                    return Response;
                }
            }
            catch (Exception e)
            {
                Log.AddException(e);
            }
            return "";
        }

    }
}
