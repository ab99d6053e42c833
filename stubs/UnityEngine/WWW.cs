// Stand-in for UnityEngine.WWW, WWWForm and AssetBundle: real requests over HTTP (GET, or POST with a body and
// headers) and file: URLs (absolute, or relative to the program's folder), carried out when the WWW is made, so it is done by the first frame; cookies and
// other response headers are kept as Unity keeps them (one value a name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

	public class WWW : CustomYieldInstruction, IDisposable {
		static readonly HttpClient _client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(20) };

		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
		public float uploadProgress { get { return 1; } }
		public override bool keepWaiting { get { return false; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { name = url, data = bytes } : null; } }
		/// <summary>
		/// Here the clip carries only the URL as its name and ignores the downloaded bytes, where
		/// Unity decodes the audio from them.
		/// </summary>
		public AudioClip audioClip { get { return new AudioClip { name = url }; } }

		public WWW( string url ) : this(url, null, null) { }
		public WWW( string url, WWWForm form ) : this(url, form.data, form.headers.Keys.Cast<string>().ToDictionary(k => k, k => form.headers[k].ToString())) { }
		public WWW( string url, byte[] postData ) : this(url, postData, null) { }
		public WWW( string url, byte[] postData, Dictionary<string, string> headers ) {
			this.url = url;
			try {
				if( url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ) {
					// file:///absolute/path, or file:relative/path from the program's folder
					var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath
						: Path.Combine(AppContext.BaseDirectory, Uri.UnescapeDataString(url.Substring(5)));
					if( File.Exists(path) ) bytes = File.ReadAllBytes(path);
					else error = "Couldn't open file " + path;
					return;
				}
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if( postData != null ) request.Content = new ByteArrayContent(postData);
				if( headers != null ) {
					foreach( var h in headers ) {
						if( h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) ) {
							request.Content ??= new ByteArrayContent(new byte[0]);
							request.Content.Headers.Remove("Content-Type");
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						} else {
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				using( var response = _client.Send(request) ) {
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach( var h in response.Headers.Concat(response.Content.Headers) ) responseHeaders[h.Key.ToUpperInvariant()] = h.Value.Last();
					if( !response.IsSuccessStatusCode ) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch( Exception e ) {
				error = (e.InnerException ?? e).Message;
			}
		}

		public void Dispose() { }
		public static string EscapeURL( string s ) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL( string s ) { return Uri.UnescapeDataString(s); }
		/// <summary>
		/// The version is ignored and nothing is cached, so each call downloads again; Unity keeps
		/// the bundle in its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload( string url, int version ) { return new WWW(url); }
	}

	/// <summary> A form sent as application/x-www-form-urlencoded. </summary>
	public class WWWForm {
		readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
		readonly Hashtable _headers = new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField( string fieldName, string value ) { _fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField( string fieldName, int i ) { AddField(fieldName, i.ToString()); }
		public Hashtable headers { get { return _headers; } }
		public byte[] data {
			get { return Encoding.UTF8.GetBytes(string.Join("&", _fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")))); }
		}
	}

	/// <summary> A downloaded bundle: its bytes; the scenes it carries are the host's registered ones. </summary>
	public class AssetBundle : Object {
		public byte[] data;
		/// <summary>
		/// Always null in this stub, where Unity gives the bundle's main asset.
		/// </summary>
		public Object mainAsset { get { return null; } }
		public Object Load( string name ) { return Resources.Load(name); }
		public Object Load( string name, Type type ) { return Resources.Load(name, type); }
		public T LoadAsset<T>( string name ) where T : Object { return Resources.Load<T>(name); }
		public Object LoadAsset( string name ) { return Resources.Load(name); }
		/// <summary>
		/// Does nothing in this stub; Unity frees the bundle's data, and with true also destroys
		/// the objects loaded from it.
		/// </summary>
		public void Unload( bool unloadAllLoadedObjects ) { }
	}
}
