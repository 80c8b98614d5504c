// Stand-in for the iKassa SmartX payment terminal, which is a device and is not rebuilt here.
// It answers the driver's HTTP operations on 127.0.0.1:37015/v1 and its SSDP search on loopback,
// prints the receipt it would print and keeps what it received. Nothing is paid or stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Stubs
{
	public class Item
	{
		public decimal Price { get; set; }
		public decimal Quantity { get; set; }
		public String ProductName { get; set; }
	}

	public class Check
	{
		public String Cashier { get; set; }
		public List<Item> Positions { get; set; }
		public decimal Summ { get; set; }
		public decimal SummCash { get; set; }
	}

	public class Received
	{
		public String Operation { get; set; }
		public Check Check { get; set; }
	}

	/// <summary>
	/// The stand-in terminal: Start listens, Stop ends; Received holds each check it took.
	/// </summary>
	public class StubTerminal
	{
		public const String Address = "http://127.0.0.1:37015";
		private static readonly IPAddress SsdpGroup = IPAddress.Parse("239.255.255.250");

		private readonly String pin;
		private HttpListener http;
		private UdpClient ssdp;
		private int documentNumber;
		public readonly List<Received> Received = new List<Received>();

		public StubTerminal(String pin)
		{
			this.pin = pin;
		}

		public void Start()
		{
			http = new HttpListener();
			http.Prefixes.Add(Address + "/v1/");
			http.Start();
			ssdp = new UdpClient();
			ssdp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			ssdp.Client.Bind(new IPEndPoint(IPAddress.Any, 1900));
			ssdp.JoinMulticastGroup(SsdpGroup, IPAddress.Loopback);
			new Thread(ServeHttp) { IsBackground = true }.Start();
			new Thread(ServeSsdp) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			http.Close();
			ssdp.Close();
		}

		private void ServeHttp()
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = http.GetContext();
					String body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					String answer = Answer(context.Request.Headers["INTENT_OPERATION_TYPE"], context.Request.Headers["PIN"], body);
					byte[] bytes = Encoding.UTF8.GetBytes(answer);
					context.Response.ContentType = "application/json; charset=utf-8";
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			} catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
			{
				// Stop closed the listener.
			}
		}

		private String Answer(String operation, String requestPin, String body)
		{
			if (requestPin != pin)
			{
				return Result(1, "Неверный PIN");
			}
			if (operation != "SALE" && operation != "MONEY_BACK")
			{
				return Result(2, "Неизвестная операция: " + operation);
			}
			Check check = JsonSerializer.Deserialize<Check>(body);
			if (check.Positions == null || check.Positions.Count == 0)
			{
				return Result(3, "Чек пуст");
			}
			lock (Received)
			{
				Received.Add(new Received { Operation = operation, Check = check });
				documentNumber++;
			}
			Console.WriteLine("{0}, документ {1}\nКассир: {2}", operation, documentNumber, check.Cashier);
			foreach (Item item in check.Positions)
			{
				Console.WriteLine("{0}: {1} × {2} = {3}", item.ProductName, item.Price, item.Quantity, item.Price * item.Quantity);
			}
			Console.WriteLine("Сумма позиций: {0}\nИтого: {1}\nНаличными: {2}\nБезналичными: {3}\n",
				check.Positions.Sum(item => item.Price * item.Quantity), check.Summ, check.SummCash, check.Summ - check.SummCash);
			return Result(0, "Документ " + documentNumber);
		}

		private static String Result(int resultCode, String message)
		{
			return JsonSerializer.Serialize(new { resultCode, message });
		}

		private void ServeSsdp()
		{
			byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nST: ikassa-smartx\r\nLocation: " + Address + "\r\n\r\n");
			try
			{
				while (true)
				{
					IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
					if (Encoding.UTF8.GetString(ssdp.Receive(ref sender)).StartsWith("M-SEARCH"))
					{
						ssdp.Send(reply, reply.Length, sender);
					}
				}
			} catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
			{
				// Stop closed the socket.
			}
		}

		public static void Main(String[] args)
		{
			new StubTerminal(args[0]).Start();
			Console.WriteLine("SmartX (стенд): " + Address + "/v1, SSDP 239.255.255.250:1900, PIN " + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
