/*
 * Drives the built city from text commands. Start installs CityScene.Build as the level builder,
 * loads "City" and runs one frame. Run splits each line into words and acts through Host. Every
 * command except quit and bad input ends in Report, which lists the open panel, the screen lines
 * and the log lines gathered since the last report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's side of a session: starts the city and turns typed commands into taps, drags,
/// button clicks, keys and waiting, then reports what the screen shows and what was logged.
/// </summary>
public static class Commands {
	public static void Start(){
		// Must be set before LoadLevel so the load builds the scene.
		Host.buildLevel = CityScene.Build;
		Host.LoadLevel("City");
		Host.Frame();
	}

	/// <summary>
	/// Runs one command line; returns the lines to print, or null for quit.
	/// </summary>
	public static List<string> Run(string line){
		// Empty entries are dropped, so repeated spaces are harmless and a blank line behaves like
		// "show".
		string[] w = line.Trim().Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		List<string> output = new List<string>();
		if(w.Length == 0 || w[0] == "show"){
			return Report(output);
		}
		switch(w[0]){
		case "quit":
			return null;
		case "tap":
			if(w.Length == 3){
				// With exactly two extra words the numbers are read in the invariant culture, so
				// "12.5" parses the same on every machine.
				Host.Tap(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0f));
			}else if(!Point(w, 1, output)){
				return output;
			}else{
				Host.Tap(Host.ScreenPoint(Host.Find(w[1])));
			}
			break;
		case "drag":
			// If either name fails, the command returns only the error text from Point and skips
			// the report.
			if(w.Length < 3 || !Point(w, 1, output) || !Point(w, 2, output)){
				return output;
			}
			Vector3 to = Host.ScreenPoint(Host.Find(w[2]));
			// Press at the first object's screen point, move to the second, and release there.
			Host.Press(Host.ScreenPoint(Host.Find(w[1])));
			Host.MoveTo(to);
			Host.Release(to);
			break;
		case "click":
			// "click UIGameHUD.ButtonOpenTech" splits into a type and a method; anything without
			// exactly one dot prints the usage line.
			string[] handler = w.Length > 1 ? w[1].Split('.') : new string[0];
			if(handler.Length != 2){
				output.Add("usage: click Type.Method [INT]");
				return output;
			}
			output.Add(Host.Click(handler[0], handler[1], w.Length > 2 ? (int?)int.Parse(w[2]) : null));
			Host.Frame();
			break;
		case "key":
			// Only escape is understood; any other key is ignored but still reported.
			if(w.Length > 1 && w[1] == "escape"){
				Host.Key(KeyCode.Escape);
			}
			break;
		case "wait":
			// With no seconds given, it waits for 1 second.
			Host.Wait(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f);
			break;
		default:
			output.Add("commands: tap NAME | tap X Y | drag FROM TO | click Type.Method [INT] | key escape | wait SECONDS | show | quit");
			return output;
		}
		return Report(output);
	}

	/// <summary>
	/// Also fails when there is no main camera, since the object's screen point needs one.
	/// </summary>
	static bool Point(string[] w, int i, List<string> output){
		if(Host.Find(w[i]) == null || Camera.main == null){
			output.Add("nothing active named " + w[i]);
			return false;
		}
		return true;
	}

	static List<string> Report(List<string> output){
		// The global UI's open panel wins over the scene UI's, and "none" appears when neither has
		// one.
		output.Add("panel: " + (God.uiGlobal != null && God.uiGlobal.uiActual != null ? God.uiGlobal.uiActual.GetType().Name
			: God.ui != null && God.ui.uiActual != null ? God.ui.uiActual.GetType().Name : "none"));
		foreach(string s in Host.Screen()){
			output.Add("  " + s);
		}
		foreach(string s in Host.TakeLog()){
			output.Add("  log: " + s);
		}
		return output;
	}
}
