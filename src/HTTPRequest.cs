using System;
using System.Net;
using System.IO;
using System.Threading;

public class HTTPRequest
{
	public HTTPRequest ()
	{

	}
	
	/// <summary>
	/// Shared by all calls; only the first response's Set-Cookie is kept and never replaced.
	/// </summary>
	private static string cookie= null;
	
	public static string getResponse(string url){
		try{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			// Milliseconds, so 20000 is a 20 second limit for both the connection and the
			// response.
			request.Timeout= 20000;
			if(!string.IsNullOrEmpty(cookie)){
				request.Headers.Add("Cookie: "+cookie);
			}
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			// If the first response has no Set-Cookie (an empty header) no cookie is kept and the
			// next response is checked again.
			if(string.IsNullOrEmpty(cookie)){
				cookie= response.GetResponseHeader("Set-Cookie");	
			}
			StreamReader reader = new StreamReader(response.GetResponseStream ());
			string s_return = reader.ReadToEnd ();
			reader.Close ();
			response.Close ();
			return s_return;
		}catch (Exception){
		}
		return null;
	}	
}
