// Plain stand-in for the 2D Toolkit button (tk2dButton), written for this project; only its enabled flag is used.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
}
