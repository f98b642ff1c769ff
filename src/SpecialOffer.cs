/*
 * Holds a dated offer whose name and description keys are built from its id; an annual offer is
 * moved into the current year when it is constructed.
 */
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using System;

public class SpecialOffer {
	public string id;
	public string name;
	public string description;
	public System.DateTime start;
	public System.DateTime end;
	public bool annual;

	public SpecialOffer (string _id, System.DateTime _start, System.DateTime _end, bool _annual){
		id = _id;
		name = "name_"+id;
		description = "desc_"+id;
		start = _start;
		end = _end;
		annual = _annual;
		if( annual ){
			start = start.AddYears( System.DateTime.Now.Year - start.Year );
			end = end.AddYears( System.DateTime.Now.Year - end.Year );
		}
	}
}
