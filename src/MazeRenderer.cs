/*
 * At start, generates a maze of the configured size and builds it under this transform. It creates
 * one floor scaled to width by height cells and one wall prefab instance for each remaining wall.
 * Cells are size units wide and centred on the local origin. Each cell draws its own UP and LEFT
 * walls. RIGHT and DOWN walls are drawn only on the last column and the first row, because
 * elsewhere a neighbour's LEFT or UP wall covers the same edge.
 */
using UnityEngine;

public class MazeRenderer : MonoBehaviour
{

    [SerializeField]
    [Range(1, 50)]
    private int width = 10;

    [SerializeField]
    [Range(1, 50)]
    private int height = 10;


    [SerializeField]
    private float size = 1f;

    [SerializeField]
    private Transform wallPrefab;

    [SerializeField]
    private Transform floorPrefab;


    // Start is called before the first frame update
    void Start()
    {
        var maze = MazeGenerator.Generate(width, height);
        this.Draw(maze);
    }

    private void Draw(Direction[,] maze)
    {
        var floor = Instantiate(this.floorPrefab, this.transform);
        floor.localScale = new Vector3(width * size, 1f, height * size);

        for (int i = 0; i < width; i++) {
            for (int j = 0; j < height; j++) {
                var cell = maze[i, j];
                // This is the centre of cell (i, j). With width 10 and size 1, i = 0 gives x =
                // -4.5 and i = 9 gives x = 4.5.
                var position = new Vector3((-width / 2f + 0.5f + i) * size, 0f, (-height / 2f + 0.5f + j) * size);

                if (cell.HasFlag(Direction.UP)) {
                    var topWall = Instantiate(this.wallPrefab, this.transform);
                    // A wall sits half a cell from the centre, on the edge it closes. Only its x
                    // scale is set to the cell size, so the prefab keeps its own height and
                    // thickness.
                    topWall.localPosition = position + new Vector3(0f, 0f, size / 2f);
                    topWall.localScale = new Vector3(size, topWall.localScale.y, topWall.localScale.z);
                }

                if (cell.HasFlag(Direction.LEFT)) {
                    var leftWall = Instantiate(this.wallPrefab, this.transform);
                    leftWall.localPosition = position + new Vector3(-size / 2f, 0f, 0f);
                    leftWall.localScale = new Vector3(size, leftWall.localScale.y, leftWall.localScale.z);
                    // Turning the wall 90 degrees about Y makes it run along Z, which suits left
                    // and right edges.
                    leftWall.eulerAngles = new Vector3(0, 90, 0);

                }

                // Only generate the right and down wall if it is a need
                // Since it is shared
                if (i == width - 1 && cell.HasFlag(Direction.RIGHT)) {
                    var rightWall = Instantiate(this.wallPrefab, this.transform);
                    rightWall.localPosition = position + new Vector3(size / 2f, 0f, 0f);
                    rightWall.localScale = new Vector3(size, rightWall.localScale.y, rightWall.localScale.z);
                    rightWall.eulerAngles = new Vector3(0, 90, 0);
                }

                // j == 0 is the bottom row, and no cell below it draws that lower edge.
                if (j == 0 && cell.HasFlag(Direction.DOWN)) {
                    var bottomWall = Instantiate(this.wallPrefab, this.transform);
                    bottomWall.localPosition = position + new Vector3(0f, 0f, -size / 2f);
                    bottomWall.localScale = new Vector3(size, bottomWall.localScale.y, bottomWall.localScale.z);
                }

            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
