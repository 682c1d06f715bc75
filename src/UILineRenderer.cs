/*
 * Draws a polyline in UI space by stretching one Image per segment between neighbouring
 * anchoredPositions. Draw reuses the images when their count matches the segment count. Otherwise
 * it destroys them and builds new ones under placeForDraw, or under this RectTransform if that is
 * unset. Point changes redraw, but SetDrawColor affects only images created later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILineRenderer : MonoBehaviour {

	public GameObject placeForDraw;
	private List<GameObject> lines;
	public Vector3[] anchoredPositions = new Vector3[2];
	public Color drawColor = Color.white;
	public float width = 10f;

	void Start () 
	{
		if (anchoredPositions.Length > 0) {
			Draw();
		}
	}

	/// <summary>
	/// Pivots the image at its left-middle, anchors it at pointA, widens it by the distance to
	/// pointB and rotates it to that angle. For A (0,0) and B (30,40), width grows by 50 at about
	/// 53 degrees. The width is added, so callers first reset it to zero.
	/// </summary>
	private void connect(Vector3 pointA, Vector3 pointB, GameObject imageGo)
	{
		Vector3 differenceVector = pointB - pointA;
		RectTransform imageRect = imageGo.GetComponent<Image> ().rectTransform;
		imageRect.sizeDelta += new Vector2 (differenceVector.magnitude, 0f);
		imageRect.pivot = new Vector2 (0f, 0.5f);
		imageRect.anchoredPosition = pointA;
		float angle = Mathf.Atan2 (differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
		imageRect.rotation = Quaternion.Euler (0f, 0f, angle);
	}

	/// <summary>
	/// Empties the point list and redraws, which destroys every segment and creates none.
	/// </summary>
	public void Clear()
	{
		SetVertexCount (0);
		Draw ();
	}

	private void Draw()
	{
		// Counts match when there is one image per pair of neighbouring points, e.g. 4 points and
		// 3 images.
		if (lines != null && anchoredPositions.Length - 1 == lines.Count) 
		{
			for (int i = 0; i < anchoredPositions.Length - 1; i++) 
			{
				lines[i].GetComponent<RectTransform>().sizeDelta = new Vector2(0f, width);
				connect(anchoredPositions[i], anchoredPositions[i + 1], lines[i]);
			}
		} 
		else if (lines == null) 
		{
			CreateLines();
		} 
		else 
		{
			foreach (GameObject line in lines) 
			{
				Destroy(line);
			}
			CreateLines();
		}
	}

	private void CreateLines()
	{
		lines = new List<GameObject> ();
		for (int i = 0; i < anchoredPositions.Length - 1; i++) 
		{
			GameObject line = new GameObject();
			line.name = "line";
			RectTransform lineRect = line.AddComponent<RectTransform>();
			if(placeForDraw != null)
			{
				lineRect.SetParent(placeForDraw.GetComponent<RectTransform>());
			}
			else
			{
				lineRect.SetParent(GetComponent<RectTransform>());
			}
			lineRect.anchoredPosition = Vector3.zero;
			lineRect.sizeDelta = new Vector2(0f, width);
			Image lineImage = line.AddComponent<Image>();
			lineImage.color = drawColor;
			line.transform.localScale = Vector3.one;
			lines.Add(line);
			connect(anchoredPositions[i], anchoredPositions[i + 1], line);
		}
	}

	/// <summary>
	/// Resizes the point array, keeping the first min(old, count) points and filling new slots with
	/// zero vectors; it does not redraw.
	/// </summary>
	public void SetVertexCount(int count)
	{
		Vector3[] oldPositions = new Vector3[anchoredPositions.Length];
		for (int i = 0; i < anchoredPositions.Length; i++) 
		{
			oldPositions[i] = anchoredPositions[i];
		}
		anchoredPositions = new Vector3[count];
		if (anchoredPositions.Length < oldPositions.Length) 
		{
			for (int i = 0; i < anchoredPositions.Length; i++) 
			{
				anchoredPositions[i] = oldPositions[i];
			}
		} 
		else 
		{
			for (int i = 0; i < oldPositions.Length; i++) 
			{
				anchoredPositions[i] = oldPositions[i];
			}
		}
	}

	public void AddPosition(Vector3 position)
	{
		SetVertexCount (anchoredPositions.Length + 1);
		anchoredPositions [anchoredPositions.Length - 1] = position;
		Draw ();
	}

	/// <summary>
	/// The Vector2 overloads store z as 0 through the implicit conversion.
	/// </summary>
	public void AddPosition(Vector2 position)
	{
		SetVertexCount (anchoredPositions.Length + 1);
		anchoredPositions [anchoredPositions.Length - 1] = position;
		Draw ();
	}

	public void SetPosition(int index, Vector3 position)
	{
		anchoredPositions [index] = position;
		Draw ();
	}

	public void SetPosition(int index, Vector2 position)
	{
		anchoredPositions [index] = position;
		Draw ();
	}

	public void SetDrawColor(Color colour)
	{
		drawColor = colour;
	}
}
