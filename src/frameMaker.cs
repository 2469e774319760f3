/*
 * Dresses and sizes a framed painting built from child pieces that Awake finds by name.
 * StaggerPainting nudges the painting, picks a matte width, gives all eight frame pieces one of
 * four mesh-and-material styles and sometimes tilts it. UpdatePainting then places the corners,
 * edges, matte, dark backing and collider around the image's current bounds using that matte
 * width.
 */
using UnityEngine;

public class frameMaker : MonoBehaviour {

	public Transform cornerTopLeft;
	public Transform cornerTopRight;
	public Transform cornerBottomLeft;
	public Transform cornerBottomRight;
	public Transform edgeTop;
	public Transform edgeBottom;
	public Transform edgeLeft;
	public Transform edgeRight;
	public SpriteRenderer image;
	public SpriteRenderer matte;
	public SpriteRenderer dark;

	public BoxCollider thisCollider;

	public Vector3 myPos;
	public Bounds imageBounds;
	public float myX, myY;
	public float myCenter;

	public Mesh fabEdge0;
	public Mesh fabCorner0;
	public Material frameMat0;

	public Mesh fabEdge1;
	public Mesh fabCorner1;
	public Material frameMat1;

	public Mesh fabEdge2;
	public Mesh fabCorner2;
	public Material frameMat2;

	public Mesh fabEdge3;
	public Mesh fabCorner3;
	public Material frameMat3;

	/// <summary>
	/// Matte width added on each side of the image; StaggerPainting replaces it with a value from
	/// 0.1 to 0.25.
	/// </summary>
	public float matteScale = 0.2f;

	void Awake () {
		cornerTopLeft = transform.Find("CornerTopLeft");
		cornerTopRight = transform.Find("CornerTopRight");
		cornerBottomLeft = transform.Find("CornerBottomLeft");
		cornerBottomRight = transform.Find("CornerBottomRight");
		edgeTop = transform.Find("EdgeTop");
		edgeBottom = transform.Find("EdgeBottom");
		edgeLeft = transform.Find("EdgeLeft");
		edgeRight = transform.Find("EdgeRight");
		image = transform.Find ("Image").GetComponent<SpriteRenderer>();
		matte = transform.Find ("Matte").GetComponent<SpriteRenderer>();
		dark = transform.Find ("Dark").GetComponent<SpriteRenderer>();
		thisCollider = GetComponent<BoxCollider> ();
	}

	public void StaggerPainting () {
		float yStagger = 0.3f;
		float zStagger = 0.3f;
		// Drops the painting by up to 0.3 and shifts it by up to 0.3 either way along z, keeping
		// x.
		transform.position = new Vector3 (transform.position.x, Random.Range(transform.position.y - yStagger, transform.position.y), Random.Range(transform.position.z - zStagger, transform.position.z + zStagger));
		Mesh fabEdge;
		Mesh fabCorner;
		Material frameMat;
		Vector3 pos;
		// Paintings below y 2.4 reroll until the matte is at most 0.15; the position does not
		// change inside the loop, so higher paintings accept the first roll.
		do {
			matteScale = Random.Range (0.1f, 0.25f);
			pos = transform.position;
		} while (pos.y < 2.4f && matteScale > 0.15f);
		// The integer range gives 0 to 3, one case per style; Instantiate copies the mesh and
		// material, so this painting's eight pieces share one copy separate from the assets.
		switch (Random.Range(0,4)) {
		case 3:
			fabEdge = Instantiate (fabEdge3) as Mesh;
			fabCorner = Instantiate(fabCorner3) as Mesh;
			frameMat = Instantiate(frameMat3) as Material;
			break;
		case 2:
			fabEdge = Instantiate (fabEdge2) as Mesh;
			fabCorner = Instantiate(fabCorner2) as Mesh;
			frameMat = Instantiate(frameMat2) as Material;
			break;
		case 1:
			fabEdge = Instantiate (fabEdge1) as Mesh;
			fabCorner = Instantiate(fabCorner1) as Mesh;
			frameMat = Instantiate(frameMat1) as Material;
			break;
		case 0:
			fabEdge = Instantiate (fabEdge0) as Mesh;
			fabCorner = Instantiate(fabCorner0) as Mesh;
			frameMat = Instantiate(frameMat0) as Material;
			break;
		default:
			fabEdge = Instantiate (fabEdge0) as Mesh;
			fabCorner = Instantiate(fabCorner0) as Mesh;
			frameMat = Instantiate(frameMat0) as Material;
			break;
		}
		cornerTopLeft.gameObject.GetComponent<MeshFilter> ().mesh = fabCorner;
		cornerTopRight.gameObject.GetComponent<MeshFilter> ().mesh = fabCorner;
		cornerBottomLeft.gameObject.GetComponent<MeshFilter> ().mesh = fabCorner;
		cornerBottomRight.gameObject.GetComponent<MeshFilter> ().mesh = fabCorner;
		edgeTop.gameObject.GetComponent<MeshFilter> ().mesh = fabEdge;
		edgeBottom.gameObject.GetComponent<MeshFilter> ().mesh = fabEdge;
		edgeLeft.gameObject.GetComponent<MeshFilter> ().mesh = fabEdge;
		edgeRight.gameObject.GetComponent<MeshFilter> ().mesh = fabEdge;

		cornerTopLeft.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		cornerTopRight.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		cornerBottomLeft.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		cornerBottomRight.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		edgeTop.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		edgeBottom.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		edgeLeft.gameObject.GetComponent<MeshRenderer> ().material = frameMat;
		edgeRight.gameObject.GetComponent<MeshRenderer> ().material = frameMat;

		// Only a roll of 0 passes, giving a 1 in 5 chance of a tilt of up to 2.5 degrees around z;
		// the x rotation is cleared and the yaw is kept.
		if (Random.Range(0,5) < 1) {
			transform.eulerAngles = new Vector3 (0.0f, transform.eulerAngles.y, Random.Range(-2.5f, 2.5f));
		}

	}

	/// <summary>
	/// Reads the image bounds each time, so it has to be called again after the image or matteScale
	/// changes.
	/// </summary>
	public void UpdatePainting () {
		myPos = transform.position;

		// Renderer bounds are world-space and axis-aligned, so for a painting facing along x its
		// width shows up in size.z; the larger of z and x is taken as the width.
		imageBounds = image.renderer.bounds;

		if (imageBounds.size.z > imageBounds.size.x) {
			myX = imageBounds.size.z / 2.0f + matteScale;
		} else {
			myX = imageBounds.size.x / 2.0f + matteScale;
		}
		// For example, an image 2 wide and 1.5 tall with matteScale 0.2 gives myX 1.2 and myY
		// 0.95, which puts the corners at (±1.2, ±0.95, 0).
		myY = imageBounds.size.y / 2.0f + matteScale;
		myCenter = 0.0f;

		cornerTopLeft.localPosition = new Vector3 (-myX, myY, myCenter);
		cornerTopRight.localPosition = new Vector3 (myX, myY, myCenter);
		cornerBottomLeft.localPosition = new Vector3 (-myX, -myY, myCenter);
		cornerBottomRight.localPosition = new Vector3 (myX, -myY, myCenter);
		edgeTop.localPosition = new Vector3 (myCenter, myY, myCenter);
		edgeBottom.localPosition = new Vector3 (myCenter, -myY, myCenter);
		edgeLeft.localPosition = new Vector3 (-myX, myCenter, myCenter);
		edgeRight.localPosition = new Vector3 (myX, myCenter, myCenter);

		// In the example the matte covers 2.4 by 1.9, and the dark backing is the matte less both
		// margins plus 0.025, which is 2.025 by 1.525.
		matte.transform.localScale = new Vector3 (myX * 2.0f, myY * 2.0f, 0.0f);
		dark.transform.localScale = new Vector3 (myX * 2.0f - matteScale - matteScale + 0.025f, myY * 2.0f - matteScale - matteScale + 0.025f, 0.0f);

		// The collider is 0.2 larger in each direction than the framed area, 2.6 by 2.1 in the
		// example, and 0.05 deep.
		thisCollider.size = new Vector3 (myX * 2.0f + 0.2f, myY * 2.0f + 0.2f, 0.05f);

		// Edge length on local z is 40 times the framed span: 2 * 40 + 0.2 * 80 = 96 for the top
		// and bottom in the example, and 1.5 * 40 + 16 = 76 for the sides.
		if (imageBounds.size.z > imageBounds.size.x) {
			edgeTop.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.z * 40.0f + matteScale * 80.0f);
			edgeBottom.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.z * 40.0f + matteScale * 80.0f);
			edgeLeft.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.y * 40.0f + matteScale * 80.0f);
			edgeRight.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.y * 40.0f + matteScale * 80.0f);
		} else {
			edgeTop.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.x * 40.0f + matteScale * 80.0f);
			edgeBottom.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.x * 40.0f + matteScale * 80.0f);
			edgeLeft.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.y * 40.0f + matteScale * 80.0f);
			edgeRight.localScale = new Vector3 (1.0f, 1.0f, imageBounds.size.y * 40.0f + matteScale * 80.0f);
		}
	}
}
