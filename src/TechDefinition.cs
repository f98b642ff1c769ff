/// <summary>
/// Plain holder of a tech's id, name, route and image, filled by its constructor.
/// </summary>
public class TechDefinition {
	public int id;
	public string name;
	public string route;
	public string img;

	public TechDefinition(int _id, string _name, string _route, string _img){
		id = _id;
		name = _name;
		route = _route;
		img = _img;
	}
}
