/*
 * On Awake, gives each material the queue at the same index; entries past the shorter array are
 * ignored.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {

	public Material[] materials;

	[SerializeField]
	protected int[] m_queues = new int[] { 3000 };

	protected void Awake () {
		for (int i = 0; i < materials.Length && i < m_queues.Length; i++) {
			if (m_queues[i] != 9001) { //9001 leaves the material's queue untouched
				materials[i].renderQueue = m_queues[i];
			}
		}
	}
}
