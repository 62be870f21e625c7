/*
 * Component holding a public list of Route objects for other code.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefinedRoutes : MonoBehaviour
{
	public List<Route> list;
}
