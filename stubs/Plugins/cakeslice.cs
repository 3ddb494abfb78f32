// Stand-in for the cakeslice outline effect, a renderer: the fields that the game sets, and no
// drawing.
using UnityEngine;

namespace cakeslice
{
	public class Outline : MonoBehaviour
	{
		public int color;
		public bool eraseRenderer;
	}

	public class OutlineEffect : MonoBehaviour
	{
		public Color lineColor0;
		public Color lineColor1;
		public float lineThickness;
	}
}
