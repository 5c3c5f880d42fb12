// Drives one amplifier on the CANopen network: Example.exe [nodeID] [target position]
using System;
using System.Globalization;
using CMLCOMLib;

static class Program
{
	static int Main(string[] args)
	{
		// Both arguments are parsed outside the try, so a malformed one ends the program with an
		// unhandled exception rather than exit code 1.
		short node = args.Length > 0 ? short.Parse(args[0]) : (short)1;
		// Invariant culture makes a dot the decimal separator whatever the machine's locale.
		double target = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 10000;
		try
		{
			var can = new canOpenObj();
			can.Initialize();
			var amp = new AmpObj();
			amp.InitializeExt(can, node, new ampSettingsObj());
			Console.WriteLine($"Amplifier at node {node}: {amp.AmpInfo.model}");
			amp.Enable();

			// A transmit PDO of the actual position (object 0x6064).
			var pmap = new Pmap32Obj();
			var tpdo = new TPDOObj();
			// 0x180 + node is the CiA 301 default COB-ID of a node's first TPDO, e.g. 0x181 for
			// node 1.
			tpdo.Init(0x180 + node, new PmapObj[] { pmap }, new int[] { 0x6064 }, 255);
			amp.PDOSet(0, tpdo);

			amp.MoveAbs(target);
			amp.WaitMoveDone(1000);
			Console.WriteLine($"MoveAbs({target}): actual position {tpdo.data[0]}");
			// With the default target of 10000, this moves back by 5000.
			amp.MoveRel(-target / 2);
			amp.WaitMoveDone(1000);
			Console.WriteLine($"MoveRel({-target / 2}): actual position {tpdo.data[0]}");

			amp.Disable();
			can.Close();
			return 0;
		}
		catch (Exception e)
		{
			Console.Error.WriteLine(e.Message);
			return 1;
		}
	}
}
