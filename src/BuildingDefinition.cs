/*
 * Holds the data for one building tier. The name is localized through LocaleManager when the
 * object is built, while the other strings are stored as given. BuildingBase finds the next tier
 * by order + 1.
 */
using UnityEngine;


public class BuildingDefinition {

	public int order;
	public string id;
	public string name;
	public string description;
	public string route;
	public string image;
	public string animation;
	public int cost;
	public int revenue;
	
	
	public BuildingDefinition( int _order, string _id, string _name, string _description, string _route, string _image, string _animation, int _cost, int _revenue ){	
		order = _order;
		id = _id;
		name = LocaleManager.getLiteral(_name);
		description = _description;
		route = _route;
		image = _image;
		animation = _animation;
		cost = _cost;
		revenue = _revenue;
	}
		
}
