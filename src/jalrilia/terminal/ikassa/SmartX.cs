using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace AgrDrv.jalrilia.terminal.ikassa
{
	/// <summary>
	/// Client of the iKassa SmartX terminal's HTTP server. Each operation is one POST to /v1 that
	/// names the operation and the pin in its headers and carries the check as JSON.
	/// </summary>
	class SmartX : Terminal
	{
		private const int Port = 37015;
		private static readonly HttpClient Client = new HttpClient();

		public override SaleResponse DoSale(SaleInfo saleInfo)
		{
			return Send("SALE", saleInfo);
		}

		public override SaleResponse MoneyBack(SaleInfo saleInfo)
		{
			return Send("MONEY_BACK", saleInfo);
		}

		/// <summary>
		/// The terminal is looked for at each operation: at the ip of the settings file, else by
		/// SSDP, which may block for about a minute when nothing answers.
		/// </summary>
		private static String FindTerminal()
		{
			String ip = Externalizator.GetIp();
			return String.IsNullOrEmpty(ip)
				? new SSDP().DiscoverDevices()
				: "http://" + ip + ":" + Port;
		}

		/// <summary>
		/// Never throws: a missing terminal, a failed request or an unreadable answer comes back as
		/// RCode.ERROR with its message.
		/// </summary>
		private SaleResponse Send(String operation, SaleInfo saleInfo)
		{
			try
			{
				String address = FindTerminal();
				if (String.IsNullOrEmpty(address))
				{
					Log("SmartX: терминал не найден");
					return new SaleResponse { Code = RCode.ERROR, Message = "Терминал не найден" };
				}

				String json = JsonSerializer.Serialize(saleInfo);
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, address.TrimEnd('/') + "/v1");
				request.Headers.Add("INTENT_OPERATION_TYPE", operation);
				request.Headers.Add("PIN", Externalizator.GetPin());
				request.Content = new StringContent(json, Encoding.UTF8, "application/json");
				Log("SmartX >>> " + request.RequestUri + " " + operation + " " + json);

				HttpResponseMessage response = Client.SendAsync(request).GetAwaiter().GetResult();
				String answer = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				Log("SmartX <<< " + (int)response.StatusCode + " " + answer);

				SmartXAnswer result = JsonSerializer.Deserialize<SmartXAnswer>(answer);
				return result.resultCode == 0
					? new SaleResponse { Code = RCode.SUCCESS }
					: new SaleResponse { Code = RCode.ERROR, Message = result.message };
			} catch (Exception e)
			{
				Log("SmartX error: " + e);
				return new SaleResponse { Code = RCode.ERROR, Message = e.Message };
			}
		}
	}

	/// <summary>
	/// Shape of the terminal's answer. The property names are the JSON keys.
	/// </summary>
	class SmartXAnswer
	{
		public int resultCode { get; set; }
		public String message { get; set; }
	}
}
