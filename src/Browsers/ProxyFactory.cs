namespace App.Browsers
{
	using System;
    using System.Net;

	internal class ProxyFactory
	{
		internal static WebProxy CreateProxy(
			string host,
			int port,
			string userName,
			string password)
		{
			return CreateProxy(host, port, userName, password, false);
		}

		internal static WebProxy CreateProxy(
			string host,
			int port,
			string userName,
			string password,
			bool throwOnError)
		{
			WebProxy proxy = null;

			try
			{
				if (host.Length > 0)
				{
					proxy = new WebProxy(host + StringTable.GetString(45956) + port);

					if (userName.Length > 0 || password.Length > 0)
					{
						proxy.Credentials = new NetworkCredential(userName, password);
					}
					else
					{
						proxy.UseDefaultCredentials = true;
					}
				}
			}
			catch (Exception ex)
			{
				AlviTor.Utility.LogException("Helper.createWebProxy() Error:", ex);

				if (throwOnError)
				{
					throw;
				}
			}

			return proxy;
		}
	}
}
