// Stand-in for the game's own servers that NetworkManager posts to: the coupon-code server
// (get_game_event_code.php → {"rs":0,"code":<16 generated characters>}, one code per device "un")
// and the payment check (chk_payment.php → {"rs":0} for a receipt the store stand-in issued for a
// paid purchase, once; else {"rs":1}). It listens on 127.0.0.1 at the port of the setting
// ZOMBIE_SERVER_HOST ("127.0.0.1:PORT", the same setting NetworkManager reads). The host starts it
// for its run when the setting points at 127.0.0.1, a test when it needs it: CouponServer.Start();
// Stop() ends it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class CouponServer
	{
		const string CodeChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, string> codes = new Dictionary<string, string>();

		public static CouponServer Start()
		{
			string host = Environment.GetEnvironmentVariable("ZOMBIE_SERVER_HOST");
			if (host == null || !host.StartsWith("127.0.0.1:")) throw new InvalidOperationException("set ZOMBIE_SERVER_HOST to 127.0.0.1:PORT");
			CouponServer server = new CouponServer();
			server.listener.Prefixes.Add("http://" + host + "/");
			server.listener.Start();
			new Thread(server.Serve) { IsBackground = true }.Start();
			return server;
		}

		public void Stop() { listener.Close(); }

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string body;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
				Dictionary<string, string> form = new Dictionary<string, string>();
				foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] kv = pair.Split('=', 2);
					form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
				}
				string path = context.Request.Url.AbsolutePath, reply = null;
				if (path.EndsWith("/get_game_event_code.php"))
				{
					string un;
					form.TryGetValue("un", out un);
					lock (codes)
					{
						if (!codes.ContainsKey(un ?? "")) codes[un ?? ""] = RandomNumberGenerator.GetString(CodeChars, 16);
						reply = "{\"rs\":0,\"code\":\"" + codes[un ?? ""] + "\"}";
					}
				}
				else if (path.EndsWith("/chk_payment.php"))
				{
					string receipt;
					form.TryGetValue("receipt", out receipt);
					reply = Purchasing.Store.ConsumeReceipt(receipt) ? "{\"rs\":0}" : "{\"rs\":1}";
				}
				context.Response.StatusCode = reply == null ? 404 : 200;
				byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}
	}
}
