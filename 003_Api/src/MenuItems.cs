/*
 * Declares MenuItems with only a static window field, holding no logic.
 */
using UnityEngine;

public class MenuItems
{
	public static MenuItems window;
}
