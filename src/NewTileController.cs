using UnityEngine;
using System;

public class NewTileController
{
	/// <summary>
	/// Not read inside this class.
	/// </summary>
	public const int FIRST = 4;
	
	private Cache cache;
	private String lt, llt;
	private GameStats gameStats;
	
    /// <summary>
    /// Order matters: GetRandomTile picks only indices 0..Level, so earlier entries appear at lower
    /// levels.
    /// </summary>
    private string[] tiles = new string[] { "TILE_3", "MTILE_1", "TILE_6", "MTILE_5", "TILE_15", "TILE_16", "MTILE_2", "TILE_9", "MTILE_6", "TILE_8", "MTILE_3", "TILE_14", "MTILE_9", "TILE_10", "MTILE_7", "TILE_4", "MTILE_4", "TILE_2", "MTILE_11", "TILE_7", "MTILE_8", "TILE_17", "MTILE_15", "TILE_5", "MTILE_10", "TILE_11", "MTILE_12", "TILE_13", "MTILE_13", "TILE_12", "MTILE_14" };
	
	public NewTileController(Cache cache, GameStats gameStats)
	{
		this.cache = cache;
		this.gameStats = gameStats;
	}
	
	private String GetRandomTile()
	{
		int pos;
		
		// Rounding gives the two end indices half the weight of the others; the range is Level, kept
		// within 2 (three tiles to pick from) and tiles.Length - 1 (30).
		pos = (int)Mathf.Round(UnityEngine.Random.value * Mathf.Min(tiles.Length - 1, Mathf.Max(2, gameStats.Level)));
		
		return tiles[pos];
	}
	
	public GameObject GetNextTile()
	{
		String tile = GetRandomTile();
		// Rejects the last two tiles picked; GetRandomTile always has at least three to pick from.
		while (tile.Equals(lt) || tile.Equals(llt))
			tile = GetRandomTile();
		
		llt = lt;
		lt = tile;
		return cache.GetObject(tile);
	}
	
	public String TileAt(int pos)
	{
		// Returns null for an out-of-range position instead of throwing.
		if (tiles.Length > pos && 0 <= pos)
			return tiles[pos];
		else
			return null;
	}
}
