using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using EMS;
using FlexLM_Message;


    /// <summary>
    /// Holds the session id and cookie container from a login POST. SessionId can only be set
    /// through the constructor, so a new session means a new token.
    /// </summary>
    public class EMSToken
    {
        /* property with restricted access */
        public string SessionId { get; private set; }

        //Boolean to check if there is any error in the lower layers or API level
        public bool isError { get; set; }

        //Error/warning message to pass through the Result in case of any error
        public string ErrorMessage { get; set; }

        //to read out the result table - Dictionary of Column Name - Data
        public Dictionary<string, Object> resultSet { get; set; }
        /// <summary>
        /// Set by HTTPSession after login to the container that received the login cookies, so
        /// later requests reuse the same cookies.
        /// </summary>
        public System.Net.CookieContainer cookieContainer { get; set; }

        public EMSToken()
        {
     
            SessionId = null;
            isError = false;
            ErrorMessage = null;
        }

        public EMSToken(string SessionId)
        {
            this.SessionId = SessionId;
            isError = false;
            ErrorMessage = null;
        }
    }

    

    /// <summary>
    /// One instance performs one request. Constructing it reads the config and throws if the method
    /// is not one of the four verbs or if required keys are missing.
    /// </summary>
    public class HTTPSession
    { 
       //HTTPS website protocol
        /* properties with all-purpose access */
        public EMSToken token { get; set; }
        /// <summary>
        /// Static, so every session shares one proxy configuration. It stays disabled until TryLoad
        /// finds a settings file.
        /// </summary>
        public static ProxySettings proxySettings = new ProxySettings();

        //EntitlementManager location (URL) relative to the configured base path
        private string Uri;

        //Cookie container used for the login request

        System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();

        //set the HTTP method whether get, put, post or delete
        private string httpMethod;
        /// <summary>
        /// May be null only for DELETE. GET, PUT and POST call ContainsKey on it.
        /// </summary>
        private Dictionary<string, string> requestParameters;
        private bool useSSL;
        private string httpPath;
        private string httpsPath;
        /// <summary>
        /// Only httpGet writes this field. The other verbs keep their body in a local variable.
        /// </summary>
        public string sOutput;
        /// <summary>
        /// Static, so it holds the last 200 response parsed by any session.
        /// </summary>
        public static XmlDocument xmlResponse;

        //construct the HTTP session
        public HTTPSession(string Uri, Dictionary<string, string> requestParameters, EMSToken token, string httpMethod, bool useSSL) {
            // The comparison is case-sensitive, so "get" is rejected here even though
            // processRequest upper-cases the method.
            if (!httpMethod.Equals("GET") && !httpMethod.Equals("POST") && !httpMethod.Equals("PUT") && !httpMethod.Equals("DELETE"))
            {
                throw new Exception("Invalid HttpMethod. Valid values are GET, POST, PUT or DELETE");
            }

            this.httpMethod = httpMethod;

            //call initialize function to do all the protocol preparations
            initializeHttpParameters();
            
            this.Uri = Uri;
            this.token = token;
            this.requestParameters = requestParameters;
            // Chooses the https base only when the config also enabled SSL. Otherwise both bases
            // are the same httpPath.
            this.useSSL = useSSL;
        }

        //function to process the HTTP request
        public Object processRequest(bool allow204 = false)
        {
            // Returns an XmlDocument on 200 and the parsed Location id after a PUT that returned
            // 201. Returns true after a DELETE with 204, or after any 204 when allow204 is set.
            // Returns null for every other success status. Failures arrive as EMSException from
            // the verb methods.
            String sOutput = null;
            int locId = 0;
            string deleted = "";
            System.Net.HttpStatusCode httpStatus = System.Net.HttpStatusCode.NoContent;
            
            //Go to the desired function
            if (httpMethod.ToUpper().Equals("GET")){
                sOutput = httpGet(out httpStatus);
            }else if (httpMethod.ToUpper().Equals("PUT"))
            {
                sOutput = httpPut(out httpStatus, out locId);
            }
            else if (httpMethod.ToUpper().Equals("DELETE"))
            {
                sOutput = httpDelete(out httpStatus);
                // A DELETE answered with 200 falls through to the XML branch below instead.
                if (httpStatus == System.Net.HttpStatusCode.NoContent)
                    deleted = "Deleted";
            }
            else
            {
                // Only POST can reach this branch, because the constructor rejects any other
                // method.
                sOutput = httpPost(out httpStatus);
            }
            
            //load the response as XML
            if (httpStatus == System.Net.HttpStatusCode.OK)
            {
                //Get the result in XML format
                XmlDocument xmlResponseValue = new XmlDocument();
                // With no resolver, external DTDs and entities in the response are not fetched.
                xmlResponseValue.XmlResolver = null;

                //load the result into XML document
                xmlResponseValue.LoadXml(sOutput);
                xmlResponse = xmlResponseValue;
                //Store the XML in Result Object and pass the XML document
                return xmlResponseValue;
            }
            else if(locId>0)
            {
                // Greater than zero only when a PUT returned 201 with a numeric id in its Location
                // header.
                return locId;
            }
            else if (deleted == "Deleted")
            {
                return true;
            }
            else if (httpStatus == System.Net.HttpStatusCode.NoContent && allow204)
            {
                return true;
            }

            // Reached for success codes such as 202, for 201 without an id, and for 204 when
            // allow204 is false.
            return null;

        }
       
        //Build the HTTP query parameters
        private StringBuilder buildQueryParameters()
        {
            // Joins entries with "&". An entry keyed "XML" contributes only its raw value, without
            // "XML=". Keys and values are appended as given, so callers must pass them already
            // encoded. For example, {a:1, XML:"<x/>"} gives "a=1&<x/>".
            StringBuilder paramString = new StringBuilder();
            
            if (requestParameters != null)
            {
                foreach (KeyValuePair<string, string> entry in requestParameters)
                {
                    if (paramString.Length > 0)
                    {
                        paramString.Append("&");
                    }

                    if (entry.Key == "XML")
                    {                      
                        paramString.Append(entry.Value);
                    }
                    else
                    {
                        paramString.AppendFormat("{0}={1}", entry.Key, entry.Value);
                    }

                }
            }

            return paramString;
        }

        //to intialize HTTP protocol based on .config
        private void initializeHttpParameters()
        {
            //Get SSL Protocol details from Config File
            string httpUseSSL = System.Configuration.ConfigurationManager.AppSettings["useSSL"];
            if (httpUseSSL == null)
            {
                throw new Exception("useSSL key not found in config file");
            }

            httpPath = System.Configuration.ConfigurationManager.AppSettings["httpPath"];
            if (httpPath == null)
            {
                throw new Exception("httpPath for EMS not defined in config file");
            }
            
            // Any casing of "true" enables SSL. Every other value, including an empty one, counts
            // as false.
            if(httpUseSSL.ToUpper().Equals("TRUE")){
                httpsPath = System.Configuration.ConfigurationManager.AppSettings["httpsPath"];
                if (httpsPath == null)
                {
                    throw new Exception("httpsPath for EMS not defined in config file");
                }
            }else{
                // Falls back to httpPath so getCompleteURI always has a non-null base.
                httpsPath = httpPath;
            }
        }

        private string getCompleteURI()
        { 
            if (useSSL)
            {
                return httpsPath + Uri;
            }
            else
            {
                return httpPath + Uri;
            }
           

        }

        /* functions for HTTP get, delete, put and post */
        public string httpGet(out System.Net.HttpStatusCode status)
        {
            System.Net.HttpWebRequest httpRequest;
            
            //Build URL Parameter string from URL properties 
            StringBuilder queryParameters = buildQueryParameters();
            
            string completeURI = getCompleteURI();
            // The "?" is always added, so an empty parameter set yields "base/uri?".
            string combineURI =string.Format("{0}?{1}",completeURI,queryParameters);


            //Initiate HTTP Protocol choosen as part of the initailization
            httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(combineURI);

            proxySettings.InitWebProxy(httpRequest);

            //Create an HTTP request with the EMS target and parameters from config 
            httpRequest.Method = "GET";
            httpRequest.Accept = "application/vnd.ems.v12";

            //Add security token to allow login to EMS
            if (this.token != null)
            {
                if (this.token.SessionId != null)
                {
                    httpRequest.Headers.Add("Cookie", string.Format("JSESSIONID={0}", this.token.SessionId));
                    httpRequest.CookieContainer = this.token.cookieContainer;
                }
            }

            // The requestParameters dictionary must be non-null here.
            if (this.requestParameters.ContainsKey("XML"))
            {
                httpRequest.ContentType = "text/xml";
            }
            else
            {
                httpRequest.ContentType = "application/x-www-form-urlencoded";
            }
            
            //Output stream for the response from EMS system

            System.Net.HttpWebResponse response = null;
            StreamReader readStream = null;
            // Cleared before the request so a failure does not leave the previous body in the
            // public field.
            sOutput = "";
            
            try
            {
                //Get the response and read back the result
                response = (System.Net.HttpWebResponse)httpRequest.GetResponse();
                // Assigned only on success. Every catch path throws, so the out parameter is set
                // whenever the method returns.
                status = response.StatusCode;
                
                //Read back the response stream from EMS server
                readStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);

                //Read all the output stream
                sOutput = readStream.ReadToEnd();

            }
            catch (System.Net.WebException e)
            {                
                // HttpWebRequest throws for 4xx and 5xx. When the server sent a body, that body
                // becomes the EMSException message. Connection-level failures have no response and
                // use the exception text instead.
                var errResponse = e.Response;
                if (errResponse != null)
                {
                    using (var reader = new StreamReader(errResponse.GetResponseStream()))
                    {
                        sOutput = reader.ReadToEnd();
                    }
                }
                else
                {
                    sOutput = e.Message;
                }

                throw new EMSException(sOutput, "0");
            }
            finally
            {
                // Also reached when reading the response throws, so the connection is released.
                if (response != null)
                {
                    response.Close();
                }
                if (readStream != null)
                {
                    readStream.Close();
                }
            }

            return sOutput;
        }

        private string httpDelete(out System.Net.HttpStatusCode status)
        {
            System.Net.HttpWebRequest httpRequest;
            //Build URL Parameter string from URL properties 
            StringBuilder queryParameters = buildQueryParameters();

            string completeURI = getCompleteURI();
            string combineURI = string.Format("{0}?{1}", completeURI, queryParameters);

            //Initiate HTTP Protocol choosen as part of the initailization
            httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(combineURI);

            proxySettings.InitWebProxy(httpRequest);
            //Create an HTTP request with the EMS target and parameters from config 
            httpRequest.Method = "DELETE";
            httpRequest.Accept = "application/vnd.ems.v12";
            httpRequest.ContentType = "application/x-www-form-urlencoded";
            
            //Add security token to allow login to EMS
            if (this.token != null)
            {
                if (this.token.SessionId != null)
                {
                    httpRequest.Headers.Add("Cookie", string.Format("JSESSIONID={0}", this.token.SessionId));
                    httpRequest.CookieContainer = this.token.cookieContainer;
                }
            }

            //Output stream for the response from EMS system

            System.Net.HttpWebResponse response = null;
            StreamReader readStream = null;
            string sOutput = "";

            try
            {
                //Get the response and read back the result
                response = (System.Net.HttpWebResponse)httpRequest.GetResponse();
                status = response.StatusCode; 
                
                //Read back the response stream from EMS server
                readStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);

                //Read all the output stream
                sOutput = readStream.ReadToEnd();
            }
            catch (System.Net.WebException e)
            {
                var errResponse = e.Response;
                if (errResponse != null)
                {
                    using (var reader = new StreamReader(errResponse.GetResponseStream()))
                    {
                        sOutput = reader.ReadToEnd();
                    }
                }
                else
                {
                    sOutput = e.Message;
                }
                throw new EMSException(sOutput, "0");
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
                if (readStream != null)
                {
                    readStream.Close();
                }
            }

            return sOutput;
        }
        
        private string httpPut(out System.Net.HttpStatusCode status,out int locId)
        {
            System.Net.HttpWebRequest httpRequest;

            //Build URL Parameter string from URL properties 
            StringBuilder queryParameters = buildQueryParameters();

            string completeURI = getCompleteURI();

            //Initiate HTTP Protocol choosen as part of the initailization
            httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(completeURI);

            proxySettings.InitWebProxy(httpRequest);
            //Create an HTTP request with the EMS target and parameters from config 
            httpRequest.Method = "PUT";
            httpRequest.Accept = "application/vnd.ems.v12";
            
            //Add security token to allow login to EMS
            if (this.token != null)
            {
                if (this.token.SessionId != null)
                {
                    httpRequest.Headers.Add("Cookie", string.Format("JSESSIONID={0}", this.token.SessionId));
                    httpRequest.CookieContainer = this.token.cookieContainer;
                }
            }

            if (this.requestParameters.ContainsKey("XML"))
            {
                httpRequest.ContentType = "text/xml";
            }
            else
            {
                httpRequest.ContentType = "application/x-www-form-urlencoded";
            }
            
            // PUT and POST send the parameters as the body rather than the query string. The
            // length is in UTF-8 bytes, so a two-byte character counts as 2.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(queryParameters.ToString());
            // Must be set before GetRequestStream opens the body.
            httpRequest.ContentLength = data.Length;

            Stream dataStream = null;
            try
            {
                // Only WebException is converted to EMSException, and only its message text is
                // kept.
                dataStream = httpRequest.GetRequestStream();
                dataStream.Write(data, 0, data.Length);
            }
            catch (System.Net.WebException e)
            {
                throw new EMSException(e.Message, "0");
            }
            finally
            {
                if (dataStream != null)
                {
                    dataStream.Close();
                }
            }
            
            //Output stream for the response from EMS system
            System.Net.HttpWebResponse response = null;
            StreamReader readStream = null;
            string sOutput = "";

            try
            {
                //Get the response and read back the result
                response = (System.Net.HttpWebResponse)httpRequest.GetResponse();
                status = response.StatusCode;

                // The id is the last segment of the Location value, so "123" and
                // "http://host/ems/customers/123" both give 123. A missing header or a last segment
                // that is not a number gives 0.
                string location = status == System.Net.HttpStatusCode.Created ? response.Headers["Location"] : null;
                Int32.TryParse(location?.Substring(location.LastIndexOf('/') + 1), out locId);

                //Read back the response stream from EMS server
                readStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);

                //Read all the output stream
                sOutput = readStream.ReadToEnd();
            }
            catch (System.Net.WebException e)
            {

                var errResponse = e.Response;
                if (errResponse != null)
                {
                    using (var reader = new StreamReader(errResponse.GetResponseStream()))
                    {
                        sOutput = reader.ReadToEnd();
                    }
                }
                else
                {
                    sOutput = e.Message;
                }

                throw new EMSException(sOutput, "0");
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
                if (readStream != null)
                {
                    readStream.Close();
                }
            }

            return sOutput;
        }
        
        private string httpPost(out System.Net.HttpStatusCode status)
        {
            System.Net.HttpWebRequest httpRequest;

            //Initiate HTTP Protocol choosen as part of the initailization
            string completeURI = getCompleteURI();
            httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(completeURI);

            //Create an HTTP request with the EMS target and parameters from config 
            httpRequest.Method = "POST";
            httpRequest.Accept = "application/vnd.ems.v12";

            // Gives the login request this session's own container, so HttpWebResponse.Cookies is
            // filled. An existing token replaces it below.
            httpRequest.CookieContainer = this.cookieContainer;
            
            //Build URL Parameter string from URL properties 
            StringBuilder queryParameters = buildQueryParameters();

            //the token.SessionId == null refers to whether the cookieContainer was populated or not
            proxySettings.InitWebProxy(httpRequest);
            // A POST without a session is treated as a login.
            if (this.token != null && this.token.SessionId != null)
            {
                httpRequest.Headers.Add("Cookie", string.Format("JSESSIONID={0}", this.token.SessionId));
                httpRequest.CookieContainer = this.token.cookieContainer;
            }else{
                // The callback is registered on the process-wide ServicePointManager and is added
                // again on each login POST.
                System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(ValidateRemoteCertificate);
            }

            if (this.requestParameters.ContainsKey("XML"))
            {
                httpRequest.ContentType = "text/xml";
            }
            else
            {
                httpRequest.ContentType = "application/x-www-form-urlencoded";
            }
            byte[] data = System.Text.Encoding.UTF8.GetBytes(queryParameters.ToString());
            httpRequest.ContentLength = data.Length;

            Stream dataStream = null;
            try
            {
                dataStream = httpRequest.GetRequestStream();
                dataStream.Write(data, 0, data.Length);
            }
            catch (System.Net.WebException e)
            {
                throw new EMSException(e.Message, "0");
            }
            finally
            {
                if (dataStream != null)
                {
                    dataStream.Close();
                }
            }

            //Output stream for the response from EMS system
            System.Net.HttpWebResponse response = null;
            StreamReader readStream = null;
            string sOutput = "";

            try
            {
                //Get the response and read back the result
                response = (System.Net.HttpWebResponse)httpRequest.GetResponse();
                status = response.StatusCode;
                //Extract the session ID from the response cookie and store it in the http token
                //This is used later while using this token in other functions
                if (response.Cookies.Count > 0)
                {
                    string uniqueSessionId = response.Cookies["JSESSIONID"]?.Value;      
                    if (uniqueSessionId != null)
                    {
                        this.token = new EMSToken(uniqueSessionId);
                        // Stores the login container so the next requests send the same cookies.
                        this.token.cookieContainer = cookieContainer;
                    }
                    
                }                    

                //Read back the response stream from EMS server
                readStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);

                //Read all the output stream
                sOutput = readStream.ReadToEnd();
            }
            catch (System.Net.WebException e)
            {
                var errResponse = e.Response;
                if (errResponse != null)
                {
                    using (var reader = new StreamReader(errResponse.GetResponseStream()))
                    {
                        sOutput = reader.ReadToEnd();
                    }
                }
                else
                {
                    sOutput = e.Message;
                }

                throw new EMSException(sOutput, "0");
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
                if (readStream != null)
                {
                    readStream.Close();
                }
            }

            return sOutput;
        }

        private static bool ValidateRemoteCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors)
        {
            // Accepts a certificate only when there are no policy errors.
            return policyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Reads in 32 KB chunks until Read returns 0 and returns every byte read. The initial
        /// result array is always replaced.
        /// </summary>
        private static byte[] ReadStream(Stream responseStream)
        {
            byte[] result = new byte[32768];
            byte[] buffer = new byte[32768];

            // Read the whole contents and return as a byte array
            using (MemoryStream memStream = new MemoryStream())
            {
                bool readOver = false;

                while (!readOver)
                {
                    int read = responseStream.Read(buffer, 0, buffer.Length);

                    // no bytes remaining 
                    if (read <= 0)
                    {
                        result = memStream.ToArray();
                        readOver = true;
                    }
                    else
                        memStream.Write(buffer, 0, read);
                }
            }

            return result;
        }
    }



   

    /// <summary>
    /// Proxy configuration loaded from proxy_settings.xml. Every load failure leaves the proxy
    /// disabled.
    /// </summary>
    public class ProxySettings
    {
        public bool stateValue;
        public string hostValue;
        public int hostPort;
        public string hostScheme;
        public string usernameValue;
        public string passwordValue;

        public ProxySettings()
        {
            this.stateValue = false;
        }

        //reading proxy settings file
        public void TryLoad()
        {
            try
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
                string folder = System.IO.Path.GetDirectoryName(asm.Location);

                // The file is looked up beside the entry assembly.
                string filename = System.IO.Path.Combine(folder, "proxy_settings.xml");

                if (File.Exists(filename))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;

                    doc.InnerXml = File.ReadAllText(filename);

                    //read proxyState
                    XmlNodeList stateNodes = doc.GetElementsByTagName("proxyState");
                    if (stateNodes.Count > 0)
                    {
                        string proxyState = stateNodes.Item(0).InnerXml.ToLower();

                        // Case-insensitive. Only "enable", "1" or "use" turn the proxy on.
                        this.stateValue = proxyState.Equals("enable") || proxyState.Equals("1") || proxyState.Equals("use");
                    }
                    else
                    {
                        // A file with no proxyState element enables the proxy.
                        this.stateValue = true;
                    }

                    //read host
                    string host = null;
                    XmlNodeList hostNodes = doc.GetElementsByTagName("host");
                    if (hostNodes.Count > 0)
                    {
                        host = hostNodes.Item(0).InnerXml;
                    }

                    //read port
                    string port = null;

                    XmlNodeList portNodes = doc.GetElementsByTagName("port");
                    if (portNodes.Count > 0)
                    {
                        port = portNodes.Item(0).InnerXml;
                    }

                    // Host is parsed before credentials, and a separate port element overrides any
                    // port taken from the host URI.
                    this.InitHost(host, port);

                    //read username
                    XmlNodeList usernameNodes = doc.GetElementsByTagName("userName");
                    if (usernameNodes.Count > 0)
                    {
                        this.usernameValue = usernameNodes.Item(0).InnerXml;
                    }

                    //read password
                    XmlNodeList passwordNodes = doc.GetElementsByTagName("password");
                    if (passwordNodes.Count > 0)
                    {
                        this.passwordValue = passwordNodes.Item(0).InnerXml;
                    }
                }
                else
                {
                    this.stateValue = false;
                    this.hostValue = this.hostScheme = this.usernameValue = this.passwordValue = null;

                    this.hostPort = 0;
                }

            }
            catch (Exception)
            {
                // Any failure, such as malformed XML or a missing entry assembly, resets every
                // value and leaves the proxy off.
                this.stateValue = false;
                this.hostValue = this.hostScheme = this.usernameValue = this.passwordValue = null;

                this.hostPort = 0;
            }


        }

        public void InitHost(string host, string port)
        {
            this.hostValue = null;
            this.hostPort = 0;
            this.hostScheme = null;

            if (!string.IsNullOrEmpty(host))
            {
                System.Uri hostUri;
                
                if (Uri.TryCreate(host, UriKind.Absolute, out hostUri))
                {        
                    this.hostValue = hostUri.Host;
                    this.hostPort = hostUri.Port;
                    this.hostScheme = hostUri.Scheme;
                }
                else
                {
                    this.hostValue = host;
                }

                if (string.IsNullOrEmpty(this.hostScheme))
                    this.hostScheme = "http";
            }

            if (!string.IsNullOrEmpty(port))
            {
                this.hostPort = 0;

                // TryParse writes 0 when the text is not an integer.
                Int32.TryParse(port, out this.hostPort);
            }
        }

        public void InitWebProxy(System.Net.HttpWebRequest httpRequest)
        {
            // A failure while building the proxy is swallowed, and the request keeps its default
            // proxy.
            try
            {
                if (stateValue)
                {
                    System.Net.WebProxy webProxy = new System.Net.WebProxy();                    
                    System.UriBuilder ub = new UriBuilder(hostScheme, hostValue, hostPort);

                    webProxy.Address = ub.Uri;
                    // Credentials are always attached, even when no user name or password was
                    // loaded.
                    webProxy.Credentials = new System.Net.NetworkCredential(this.usernameValue, this.passwordValue);
                    
                    httpRequest.Proxy = webProxy;
                }
            }
            catch (Exception)
            { }
        }
    }
