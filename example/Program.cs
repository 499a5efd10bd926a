// The example host: loads the menu and reads commands, one a line, from standard input or from
// the file named as its argument (see README).
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost host = new GameHost(Console.Out);
		host.Start();
		using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
			host.Run(input);
		return 0;
	}
}
