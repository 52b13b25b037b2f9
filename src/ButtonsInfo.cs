/*
 * Holds a button grid's width, cell count, columns, rows and cell size.
 */
using UnityEngine;

public class ButtonsInfo
{
    public float width;
    public int numGrids;
    public int column;
    public int row;
    public float cellSize;
}
