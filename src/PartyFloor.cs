/*
 * Builds and owns the level grid. Start reads the map text with the first line as the top row,
 * creates a cell per column and hides '#' cells as walls. It then sizes and places the camera from
 * the grid dimensions. Cells hold loot, turn signs and occupancy marks that the snake logic reads
 * and writes through getCell, while loots tracks the loot lying on the floor. Waves added by
 * waveEffect advance each frame and are dropped when their lifetime ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyFloor : MonoBehaviour {

	[SerializeField] private TextAsset map;
	[SerializeField] private int width;
	[SerializeField] public int height;
	private GameObject[,] cells;
	private List<GameObject> loots = new List<GameObject>();
	[SerializeField] private GameObject cellPrefab;
	[SerializeField] private State snakeState;
	[SerializeField] private GameObject worldCamera;
	[SerializeField] private float floorGammaA;
	[SerializeField] private float floorGammaB;

	List<Wave> waves = new List<Wave>();

	void Start() {
		string[] lines = map.text.Split(new string[] {System.Environment.NewLine}, System.StringSplitOptions.None);
		cells = new GameObject[width, height];
		// Rows fill from height-1 downward, so with height 3 the lines map to rows 2, 1, 0; later
		// lines are ignored, and each line needs at least width characters.
		int rowNum = height;
		foreach (string line in lines) {
			rowNum--;
			if(rowNum < 0) {
				break;
			}
			for(int i = 0; i < width; ++i) {
				cells[i, rowNum] = Instantiate(cellPrefab, new Vector3(i, rowNum, 0), Quaternion.identity);
				cells[i, rowNum].GetComponent<ToLightUp>().colorA = UnityEngine.Random.ColorHSV(floorGammaA, floorGammaB, 
					0.8f, 0.85f, 0.55f, 0.6f);
				if(line[i].Equals('#')) {
					cells[i, rowNum].GetComponent<SpriteRenderer>().enabled = false;
					cells[i, rowNum].GetComponent<FloorCell>().wall = true;
				}
			}
		}
		// For width 10: orthographic size 11.5, and centre x = 10/2 - 0.5 = 4.5, with the integer
		// division done first.
		worldCamera.GetComponent<Camera>().orthographicSize = width*1.15f;
		worldCamera.GetComponent<Transform>().position = new Vector3(width/2 - 0.5f, height/4.6f + 0.2f, -10);

		// Cells sit at integer positions, so world (2,2) is cell (2,2).
		snakeState.head.GetComponent<Transform>().position = new Vector3(2, 2, 0);
	}

	public List<GameObject> getLootList() {
		// Returns the live list, so callers see removals made by removeLoot.
		return loots;
	}

	public int getWidth() {
		return width;
	}

	public int getHeight() {
		return height;
	}

	public FloorCell getCell(int x, int y) {
		// No bounds check; callers pass in-grid coordinates.
		return cells[x, y].GetComponent<FloorCell>();
	}

	public void cleanUp() {
		for(int x = 0; x < width; ++x) {
			for(int y = 0; y < height; ++y) {
				FloorCell fl = cells[x, y].GetComponent<FloorCell>();
				fl.turnSign = InputStacking.Direction.NONE;
				if(fl.loot != null) {
					Destroy(fl.loot);
					fl.loot = null;
				}
				fl.lastElementWasThere = null;
				fl.GetComponent<ToLightUp>().reset();
			}
		}
		loots.Clear();
	}

	public void waveEffect(int x, int y, Color color, float speed, float time) {
		waves.Add(new Wave(this, x, y, time, speed, color));
	}

	void Update() {
		foreach(Wave w in waves) {
			w.act(Time.deltaTime);
		}

		// At most one finished wave is removed per frame; the break is needed because removing
		// during foreach invalidates the enumerator.
		foreach(Wave w in waves) {
			if(w.lifetime >= w.maxLifetime) {
				waves.Remove(w);
				break;
			}
		}
	}

	public void lightCell(int x, int y, Color color) {
		// Off-grid coordinates are ignored, so callers can light target cells without checking
		// bounds first.
		if(x >= width || x < 0 ||
			y >= height || y < 0) {
			return;
		}
		ToLightUp tlu = cells[x, y].GetComponent<ToLightUp>();
		tlu.lightUp(color);
	}

	public void lightCell(int x, int y) {
		if(x >= width || x < 0 ||
			y >= height || y < 0) {
			return;
		}
		ToLightUp tlu = cells[x, y].GetComponent<ToLightUp>();
		tlu.lightUp();
	}

	public void removeLoot(GameObject lootToRemove) {
		loots.Remove(lootToRemove);//WARNING : SLOW NEEDED ONLY IF CALL IS USED
		// The cell is found from the loot's world position truncated to int, so the loot must
		// still sit on its cell when this runs.
		int x = (int)lootToRemove.transform.position.x;
		int y = (int)lootToRemove.transform.position.y;
		FloorCell f = getCell(x, y);
		f.loot = null; 
		cells[x, y].GetComponent<ToLightUp>().reset();
	}

	public void spawnLoot(GameObject loot, int x, int y) {
		SnakeElement elem = loot.GetComponent<SnakeElement>();
		elem.targetX = x;
		elem.targetY = y;
		FloorCell fl = getCell(x, y);
		fl.loot = loot;
		ToLightUp tlu = fl.GetComponent<ToLightUp>();
		tlu.blink(elem.colorA);
		loots.Add(loot);
	}
}
