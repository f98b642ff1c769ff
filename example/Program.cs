/*
 * Prints the starting screen, then echoes each input line with "> " and its output until input
 * ends or quit returns null.
 */
using System;
using System.Collections.Generic;

public static class Program {
	public static void Main(){
		Commands.Start();
		foreach(string s in Commands.Run("show")){
			Console.WriteLine(s);
		}
		string line;
		while((line = Console.ReadLine()) != null){
			Console.WriteLine("> " + line);
			List<string> output = Commands.Run(line);
			if(output == null){
				break;
			}
			foreach(string s in output){
				Console.WriteLine(s);
			}
		}
	}
}
