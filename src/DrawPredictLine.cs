using UnityEngine;

public class DrawPredictLine : MonoBehaviour
{
	public PlayerController projectile;
	private LineRenderer line;
	// Start is called before the first frame update
	void Start()
	{
		line = gameObject.GetComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Particles/Additive"));
		line.startColor = Color.white;
		line.endColor = Color.white;
	}

	// Update is called once per frame
	void Update()
	{
		DrawTraject(projectile.transform.position, projectile.newVelocity);
	}

	/// <summary>
	/// Plots 20 points, each one fixed physics step apart, so the line covers 20 × fixedDeltaTime
	/// seconds (0.4 s at 0.02).
	/// </summary>
	void DrawTraject(Vector2 startPos, Vector2 newVelocity)
	{
		int segmentCount = 20;
		line.positionCount = segmentCount;
		Vector2 segVelocity = newVelocity;//velocity vector to calculate trajectory

		Vector2 segPosition = startPos; //Position points of line to be drawn

		Vector2 segVelocityChange = new Vector2(Physics.gravity.x, Physics.gravity.y); //Velocity change vector

		//calculate the position of the points that make up the trajectory line
		for (int i = 0; i < segmentCount; ++i)
		{
			//Setting the calculated position to the line renderer
			line.SetPosition(i, new Vector3(segPosition.x, segPosition.y, -1));

			//using the formula v=u+at to calculate the position of the point
			segVelocity = segVelocity + segVelocityChange * Time.fixedDeltaTime;
			// Velocity is updated before position, so the first segment already includes one step
			// of gravity.
			segPosition = segPosition + segVelocity * Time.fixedDeltaTime;
		}
	}
}
