namespace App.Browsers
{
	using System;
	using System.Security.Cryptography;
	using System.Reflection;
	using System.IO;

	internal class ResourceDecoder
	{
		internal static byte[] DecodeResource(Stream input)
		{
			byte flags = (byte) input.ReadByte();
			byte[] data = new byte[input.Length - 1];
			input.Read(data, 0, data.Length);

			if ((flags & 1) == 0)
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				Buffer.BlockCopy(data, 0, iv, 0, 8);
				des.IV = iv;
				byte[] key = new byte[8];
				Buffer.BlockCopy(data, 8, key, 0, 8);

				bool keyIsEmpty = true;

				foreach (byte keyByte in key)
				{
					if (keyByte != 0)
					{
						keyIsEmpty = false;
						break;
					}
				}

                if (keyIsEmpty)
                {
                    key = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
                }

				des.Key = key;
				data = des.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
			}

			if ((flags & 2) == 0)
			{
				try
				{
					MemoryStream compressedStream = new MemoryStream(data);
					System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(compressedStream, System.IO.Compression.CompressionMode.Decompress);
					MemoryStream outputStream = new MemoryStream((int) compressedStream.Length * 2);
					int bufferSize = 1000;
					byte[] buffer = new byte[bufferSize];

					int count;

					do
					{
						count = deflateStream.Read(buffer, 0, bufferSize);

						if (count > 0)
						{
							outputStream.Write(buffer, 0, count);
						}
					} while (count >= bufferSize);

					data = outputStream.ToArray();
				}
				catch (Exception)
				{
				}
			}

			return data;
		}
	}
}
