/*
 * Sends a form-encoded query by HTTP POST through the system proxy, reads the reply as JSON and
 * turns the outcome into a JsonReturnType. The response body and any error text are handed back
 * through the out parameters.
 */
namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    
    class Communication
    {
        internal static JsonReturnType doWebRequest(string Url, string Query, out string Response, out string Message)
        {
            Response = "";
            Message = "";
            HttpWebRequest request;

            // Only '+' is escaped, so that form decoding does not read it as a space. All other
            // characters are sent as given.
            Query = Query.Replace("+", "%2B");
            

            request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            // ContentLength is set from the character count. It matches the bytes written because
            // ASCII encoding makes one byte per character.
            request.ContentLength = Query.Length;
            request.ContentType = "application/x-www-form-urlencoded";
            request.Proxy = WebRequest.GetSystemWebProxy();
            
            // Any failure while sending the request is reported as ServerNotFound, with the
            // exception text in Message.
            try
            {
                request.GetRequestStream().Write(Encoding.ASCII.GetBytes(Query), 0, Query.Length);
                request.GetRequestStream().Close();
            }
            catch (Exception e)
            {
                Message = e.Message;
                return JsonReturnType.ServerNotFound;
            }

            try
            {
                StreamReader replyStream = new StreamReader(request.GetResponse().GetResponseStream());
                Response = replyStream.ReadToEnd();
                replyStream.Close();
                request.GetResponse().Close();

                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

                try
                {
                    JsonMessage msg = serializer.Deserialize<JsonMessage>(Response);

                    if (msg.ReturnMessage == null)
                        return JsonReturnType.ServerFormatError; // can not deserialized Response......

                    // Return code 0 maps to Ok and 403046401 maps to ServerError. Every other code
                    // maps to ClientError.
                    if (msg.ReturnMessage.ReturnCode == 0)
                        return JsonReturnType.Ok;

                    if (msg.ReturnMessage.ReturnCode == 403046401)
                        return JsonReturnType.ServerError;
                    
                    return JsonReturnType.ClientError;
                }
                catch (Exception)
                {
                    return JsonReturnType.ServerFormatError; // can not deserialized Response......
                }
            }
            catch (WebException e)
            {
                // A 503 reply gives TemporarilyUnreachable. Any other error reply has its body
                // copied into Message and ends as ServerNotFound.
                if (e.Response != null)
                {
                    try
                    {
                        HttpWebResponse httpResponse = (HttpWebResponse)e.Response;

                        if (httpResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                            return (JsonReturnType.TemporarilyUnreachable);
                    }
                    catch (Exception) { ;}

                    StreamReader replyErrorStream = new StreamReader(e.Response.GetResponseStream());
                    Message = replyErrorStream.ReadToEnd();
                    replyErrorStream.Close();
                    e.Response.Close();
                }
                else
                    Message = "Error: Reading response from Server failed!";

                return JsonReturnType.ServerNotFound;
            }
        }
    }
}
