/*
 * Starts the score server as a separate dotnet process on a free loopback port and points
 * WebManager at it through SCORE_SERVER_URL. It waits until the server answers, and kills it when
 * each test is disposed. The tests upload scores and check the board that is drawn.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Jobs 11 and 28: the leaderboard through the stand-in service, which each test starts itself.
public class LeaderboardTests : GameTest
{
	readonly Process m_Server = StartServer();   // before GameTest resets WebManager's setting

	static Process StartServer()
	{
		// Binding to port 0 makes the OS choose a free port; the listener is stopped at once so
		// the server process can bind that port itself.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string dll = Path.Combine(AppContext.BaseDirectory, "ScoreServer.dll");
		Process server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port) { RedirectStandardOutput = true, UseShellExecute = false });
		string url = "http://127.0.0.1:" + port + "/json";
		Environment.SetEnvironmentVariable("SCORE_SERVER_URL", url);
		// Polls /select up to 100 times, 100 ms apart; a refused connection surfaces as
		// AggregateException from Wait. After the last try the server is returned whether it
		// answered or not.
		using (HttpClient client = new HttpClient())
			for (int i = 0; i < 100; i++)
			{
				try { client.GetStringAsync(url + "/select").Wait(); break; }
				catch (AggregateException) { Thread.Sleep(100); }
			}
		return server;
	}

	public override void Dispose()
	{
		m_Server.Kill();
		m_Server.Dispose();
		base.Dispose();
	}

	[Fact]
	public void UploadedScoresShowOnTheBoardBestFirst()
	{
		Play("frames 2");
		string[] names = { "Anna", "Bo", "苏珊", "Dan", "Eve", "Fay" };
		// Six scores for a five-row board: sorted best first they are 1200, 900, 700, 500, 300, so
		// the 50 is left off.
		int[] scores = { 300, 900, 1200, 50, 700, 500 };
		for (int i = 0; i < names.Length; i++) WebManager.GetInstance().UploadScore(names[i], scores[i]);
		Play("frames 2");
		WebManager.GetInstance().DownloadScore();
		string shown = Play("frames 2", "show");
		Assert.Contains("label UI Root/Rank/Top1: 苏珊 1200", shown.Replace("\r", ""));
		Assert.Contains("Top2: Bo 900", shown);
		Assert.Contains("Top3: Eve 700", shown);
		Assert.Contains("Top4: Fay 500", shown);
		Assert.Contains("Top5: Anna 300", shown);
		Assert.DoesNotContain("Dan", shown);
	}

	[Fact]
	public void TextConversionsKeepChineseText()
	{
		Assert.Equal("苏珊快跑 Susan", WebManager.utf8_gb2312("苏珊快跑 Susan"));
		Assert.Equal("苏珊快跑 Susan", WebManager.unicode_utf8("苏珊快跑 Susan"));
	}
}
