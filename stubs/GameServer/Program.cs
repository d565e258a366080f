// The plain stand-in for the game's server, not the server: it listens on 127.0.0.1 (port 7100, or
// the port given as the first argument), prints each line (one JSON message) a client sends, and
// sends each line typed on its standard input to every connected client. It has no game logic: the
// person at the keyboard types the replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Program
{
	private static readonly List<StreamWriter> mClients = new List<StreamWriter>();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 7100;
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("server stand-in on 127.0.0.1:" + port + "; each line typed is sent to the client(s)");
		Thread accept = new Thread(() => Accept(listener));
		accept.IsBackground = true;
		accept.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			lock (mClients)
			{
				foreach (StreamWriter writer in mClients.ToArray())
				{
					try
					{
						writer.WriteLine(line);
					}
					catch (IOException)
					{
						mClients.Remove(writer);
					}
				}
				Console.WriteLine("sent to " + mClients.Count + " client(s)");
			}
		}
		listener.Stop();
	}

	private static void Accept(TcpListener listener)
	{
		int count = 0;
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			int id = ++count;
			NetworkStream stream = client.GetStream();
			StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
			writer.AutoFlush = true;
			writer.NewLine = "\n";
			lock (mClients)
			{
				mClients.Add(writer);
			}
			Console.WriteLine("client " + id + " connected");
			Thread read = new Thread(() => Read(id, new StreamReader(stream, Encoding.UTF8), writer));
			read.IsBackground = true;
			read.Start();
		}
	}

	private static void Read(int id, StreamReader reader, StreamWriter writer)
	{
		try
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				Console.WriteLine("client " + id + ": " + line);
			}
		}
		catch (IOException)
		{
		}
		lock (mClients)
		{
			mClients.Remove(writer);
		}
		Console.WriteLine("client " + id + " left");
	}
}
