/*
 * Holds one upgrade's name, description and level. index is the name's place in order, so Tires
 * gives 3 and an unknown name gives -1.
 */
using System;

public class Upgrade
{
	static string[] order = { "Engine", "4WD", "Suspension", "Tires", "Double" };

	public string name;
	public string description;
	public int level;
	public int index;

	public Upgrade(string _name, string _description, int _level)
	{
		name = _name;
		description = _description;
		level = _level;
		index = Array.IndexOf(order, _name);
	}
}
