using UnityEngine;
using LitJson;

/// <summary>
/// Empty class with LitJson imported; it has no members.
/// </summary>
public class LitJsonParser {

}
