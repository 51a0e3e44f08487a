using UnityEngine;

/// <summary>
/// Boss 3 roams its source's points in random order, for as long as it lives.
/// </summary>
public class Boss3RandomMovement : RandomMovement {

	protected override int nextPoint () {
		return Random.Range(0, source.transform.childCount);
	}
}
