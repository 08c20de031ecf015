using UnityEngine;

/// <summary>
/// The fighter chosen on the select screen, which is not in these files; 0 by default.
/// </summary>
public class SelectPers : MonoBehaviour
{
	public static int persId;
}
