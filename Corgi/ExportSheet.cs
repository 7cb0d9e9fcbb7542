/*
 * Debug routine that dumps the spec and string tables through CorgiSpecExporter to a fixed server
 * endpoint, then prints "end".
 */
using System;
using Corgi;

//디버그용으로 내부 시트를 덤프하는 명령어
class ExportSheet
{
	private static void Export()
	{
		CorgiSpecExporter exporter 
			= new CorgiSpecExporter(
				new Corgi.Spec.CorgiStaticDataOrig(), 
				new CorgiStaticStringData());
		
		exporter.Export("http://203.0.113.10:3000/");
		
		Console.WriteLine("end");
	}
};
