/*
 * Holds a rich-text format label and a frame field, while Start and Update do nothing.
 */
using UnityEngine;



public class TextmeshMyScript : MonoBehaviour 
{
	private const string label = "The <#0050FF>count is: </color>{0:2}";
	private float m_frame;

	void Start()
	{
	}

	void Update()
	{
	}
}
