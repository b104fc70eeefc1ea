/*
 * Sends one HTTP request at a time through a caller-owned HttpContext: Execute or
 * ExecuteWithCookie builds an HttpWebRequest into context.Request, writes a UTF-8 body for one
 * chosen method, and stores the reply in context.Response for the caller to read. If a
 * WebException is thrown, any response it carries is closed before the exception is rethrown.
 * Clear should follow each call to release both objects. SetHeaderValue and
 * SetAllowUnsafeHeaderParsing20 reach non-public framework members through reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace videoGenerator
{
	public class HttpHelper
	{
		/// <summary>
		/// Created once on the first Execute and then reused, so every call registers the same
		/// delegate process-wide.
		/// </summary>
		private static RemoteCertificateValidationCallback certificateValidationCallback = null;

		public static void SetHeaderValue(WebHeaderCollection header, string name, string value)
		{
			// Reflection looks up a non-public property by name; if it is not found, the header is
			// silently skipped. Assigning through the indexer replaces any earlier value for that
			// name.
			PropertyInfo propertyInfo = typeof(WebHeaderCollection).GetProperty((string)m.ResourceStrings.atf(4836), BindingFlags.Instance | BindingFlags.NonPublic);
			if (propertyInfo != null)
			{
				NameValueCollection collection = propertyInfo.GetValue(header, null) as NameValueCollection;
				collection[name] = value;
			}
		}

		public static void Execute(HttpContext context, string method, string url, Dictionary<string, string> header = null, string postStr = null)
		{
			try
			{
				// Both ServicePointManager settings are global and apply to every request in the
				// process, including those from ExecuteWithCookie.
				ServicePointManager.DefaultConnectionLimit = 1000;
				if (certificateValidationCallback == null)
				{
					certificateValidationCallback = ValidateServerCertificate;
				}
				ServicePointManager.ServerCertificateValidationCallback = certificateValidationCallback;
				context.Request = (HttpWebRequest)WebRequest.Create(url);
				context.Request.Proxy = null;
				context.Request.Method = method;
				context.Request.KeepAlive = false;
				// The method is lowercased before the comparison, so case does not matter. Only
				// methods other than the compared one get a 10 s limit on the response and a 5 s
				// limit on each stream read or write.
				if (method.ToLower() != (string)m.ResourceStrings.atf(4870))
				{
					context.Request.Timeout = 10000;
					context.Request.ReadWriteTimeout = 5000;
				}
				context.Request.AutomaticDecompression = DecompressionMethods.GZip;
				if (header != null)
				{
					foreach (KeyValuePair<string, string> item in header)
					{
						SetHeaderValue(context.Request.Headers, item.Key, item.Value);
					}
				}
				if (method.ToLower() == (string)m.ResourceStrings.atf(4870))
				{
					context.Request.ContentType = (string)m.ResourceStrings.atf(4882);
					// postStr must not be null when this branch runs. Otherwise GetBytes throws.
					byte[] bytes = Encoding.UTF8.GetBytes(postStr);
					using (Stream requestStream = context.Request.GetRequestStream())
					{
						requestStream.Write(bytes, 0, bytes.Length);
					}
				}
				context.Request.UserAgent = (string)m.ResourceStrings.atf(4952);
				// Any failure reaches the caller as an exception, before context.Response is set.
				context.Response = (HttpWebResponse)context.Request.GetResponse();
			}
			catch (WebException ex)
			{
				CloseErrorResponse(ex);
				throw;
			}
		}

		/// <summary>
		/// Unlike Execute, this sets no timeouts, no certificate callback and no custom headers.
		/// Cookies flow through cc across calls, and isRedirect decides whether redirects are
		/// followed automatically.
		/// </summary>
		public static void ExecuteWithCookie(HttpContext context, string method, string url, CookieContainer cc, bool isRedirect = true, string postStr = null)
		{
			try
			{
				context.Request = (HttpWebRequest)WebRequest.Create(url);
				context.Request.Method = method;
				context.Request.Host = new Uri(url).Host;
				context.Request.CookieContainer = cc;
				context.Request.Proxy = null;
				context.Request.AllowAutoRedirect = isRedirect;
				context.Request.UserAgent = (string)m.ResourceStrings.atf(4952);
				if (method.ToLower() == (string)m.ResourceStrings.atf(4870))
				{
					context.Request.ContentType = (string)m.ResourceStrings.atf(4882);
					string text = postStr;
					byte[] array = Encoding.UTF8.GetBytes(text);
					using (Stream requestStream = context.Request.GetRequestStream())
					{
						requestStream.Write(array, 0, array.Length);
					}
				}
				context.Response = (HttpWebResponse)context.Request.GetResponse();
			}
			catch (WebException ex)
			{
				CloseErrorResponse(ex);
				throw;
			}
		}

		/// <summary>
		/// An error status comes with a response of its own, which the caller never sees.
		/// </summary>
		private static void CloseErrorResponse(WebException ex)
		{
			if (ex.Response != null)
			{
				ex.Response.Close();
			}
		}

		/// <summary>
		/// Returns true only if every reflection step succeeds and the field is written. It returns
		/// false at the first missing assembly, type, instance or field. The value changes a shared
		/// settings object, so it affects the whole process.
		/// </summary>
		public static bool SetAllowUnsafeHeaderParsing20(bool useUnsafe)
		{
			Assembly assembly = Assembly.GetAssembly(typeof(SettingsSection));
			if (assembly == null)
			{
				return false;
			}
			Type type = assembly.GetType((string)m.ResourceStrings.atf(5174));
			if (type == null)
			{
				return false;
			}
			// Reads a static non-public property to get the settings instance whose field is then
			// set.
			object result = type.InvokeMember((string)m.ResourceStrings.atf(5274), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[0]);
			if (result == null)
			{
				return false;
			}
			FieldInfo field = type.GetField((string)m.ResourceStrings.atf(5292), BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
			{
				field.SetValue(result, useUnsafe);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A null context is ignored. Both members are nulled after release, so a second call does
		/// nothing.
		/// </summary>
		public static void Clear(HttpContext context)
		{
			if (context != null)
			{
				if (context.Response != null)
				{
					context.Response.Close();
					context.Response = null;
				}
				if (context.Request != null)
				{
					context.Request.Abort();
					context.Request = null;
				}
			}
		}

		/// <summary>
		/// Accepts a server certificate only when there are no SSL policy errors at all.
		/// </summary>
		private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}
	}
}
