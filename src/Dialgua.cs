/*
 * Data record built from a JSON node passed to the Data base constructor. It exposes Fmax and five
 * numbered groups, each holding a Tpe number, a Name and a Text.
 */
using LoaderLib.Datas;
using SimpleJSON;
using LoaderLib;

public class Dialgua : Data {

	public Dialgua (JSONNode node ) : base( node ) {}
	public int Fmax	{ get; set;}
	public int Tpe_1{ get; set;}
	public string Name_1{ get; set;}
	public string Text_1{ get; set;}
	public int Tpe_2{ get; set;}
	public string Name_2{ get; set;}
	public string Text_2{ get; set;}
	public int Tpe_3{ get; set;}
	public string Name_3{ get; set;}
	public string Text_3{ get; set;}
	public int Tpe_4{ get; set;}
	public string Name_4{ get; set;}
	public string Text_4{ get; set;}
	public int Tpe_5{ get; set;}
	public string Name_5{ get; set;}
	public string Text_5{ get; set;}
}
