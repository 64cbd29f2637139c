/*
 * An expanding ring of lit floor cells: act grows the radius by speed × delta and lights the
 * ring's cells with a midpoint circle walk mirrored into four quadrants.
 */
using UnityEngine;

public class Wave {
	private float radius;
	private int x, y;
	public float maxLifetime, lifetime;
	private float speed;
	private Color color;
	private PartyFloor floor;

	// constructor:
	public Wave (PartyFloor parent, int x, int y, float lifetime, float speed, Color color)
	{
		this.x = x;
		this.y = y;
		this.maxLifetime = lifetime;
		this.speed = speed;
		this.color = color;
		floor = parent;
	}
	
	public void act (float delta)
	{
		radius += speed * delta;
		lifetime += delta;
		bresenhamCircle(delta);
	}

	public void bresenhamCircle(float deltaTime) {
		int xx = 0;
		int yy = (int)radius;
		int di = 0;
		// With radius 0 it lights the centre, then D = 2 and di = 3 move yy to −1 and the loop
		// ends.
		int D = (int)(2 - 2 * radius);
		while (yy >= 0) {
			floor.lightCell(x + xx, y + yy);
			floor.lightCell(x + xx, y - yy);
			floor.lightCell(x - xx, y - yy);
			floor.lightCell(x - xx, y + yy);
			
			di = 2 * (D + yy) - 1;
			if (D < 0 && di <= 0) {
				xx++;
				D += 2 * xx + 1;
			} 
			else if (D > 0 && di > 0) {
				yy--;
				D -= 2 * yy + 1;
			} 
			else {
				xx++;
				D += 2 * (xx - yy);
				yy--;
			}
		}
	}
}
