/*
 * Holds inspector-assigned object, label, texture, sprite and button arrays and an id.
 */
using UnityEngine;

public class ViewLabels : MonoBehaviour {

	public GameObject[] objs;

	public UILabel[] labels;

	public UITexture[] Textures;

	public UISprite[] sprites;

	public int id;

	public UIButton[] buttons;
}
