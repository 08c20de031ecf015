// Stand-in for 2D Toolkit's tk2dTextMesh (a paid outside package): the text it would draw.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
