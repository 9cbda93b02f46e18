/*
 * Info page whose Initialize does nothing when the page opens.
 */
using UnityEngine;

public class Info_Home : Page_Base
{
	public override void Initialize()
	{
		
	}
}
