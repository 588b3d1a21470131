/*
 * Orders Transforms by name in a non-generic sort; items that are not Transforms throw
 * InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectNameComparer : IComparer {
	int IComparer.Compare (object a, object b) {
		Transform t1 = (Transform)a;
		Transform t2 = (Transform)b;
		return t1.name.CompareTo (t2.name);
	}
}
