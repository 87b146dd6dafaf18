using MySqlConnector;
using UnityEngine;

/// <summary>
/// The game's connection to the leaderboard database that all players share (schema.sql: one row per player).
/// </summary>
public class DataBaseConnector : MonoBehaviour
{
	public static DataBaseConnector instance;
	
	public string connectionString = "Server=localhost;User ID=game;Password=game;Database=game";
	
	// One column per GameMode, in its order.
	private static readonly string[] columns = {"classic", "arcade", "buddhist", "relay"};
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Per mode the best ten names and scores, padded with "" and float.MaxValue (classic) or 0, and the player's rank:
	/// 1 + the number of better records, or 0 with no record or past the 10,000th.
	/// </summary>
	public void CheckData(string playerID, ref int rankClassic, ref int rankArcade, ref int rankBuddhist, ref int rankRelay, ref string[] nameClassic, ref string[] nameArcade, ref string[] nameBuddhist, ref string[] nameRelay, ref float[] scoreClassic, ref int[] scoreArcade, ref int[] scoreBuddhist, ref int[] scoreRelay)
	{
		using(MySqlConnection connection = new MySqlConnection(connectionString))
		{
			connection.Open();
			rankClassic = Rank(connection, 0, playerID);
			rankArcade = Rank(connection, 1, playerID);
			rankBuddhist = Rank(connection, 2, playerID);
			rankRelay = Rank(connection, 3, playerID);
			scoreClassic = Top(connection, 0, out nameClassic);
			scoreArcade = System.Array.ConvertAll(Top(connection, 1, out nameArcade), s => (int)s);
			scoreBuddhist = System.Array.ConvertAll(Top(connection, 2, out nameBuddhist), s => (int)s);
			scoreRelay = System.Array.ConvertAll(Top(connection, 3, out nameRelay), s => (int)s);
		}
	}
	
	/// <summary>
	/// Saves a player's new high of one mode, keeping the better of the stored and the new value.
	/// </summary>
	public void SaveHigh(string playerID, string playerName, GameMode mode, float high)
	{
		string column = columns[(int)mode];
		string better = mode == GameMode.ClassicMode ? "LEAST" : "GREATEST";
		using(MySqlConnection connection = new MySqlConnection(connectionString))
		using(MySqlCommand command = new MySqlCommand("INSERT INTO players (id, name, " + column + ") VALUES (@id, @name, @high) ON DUPLICATE KEY UPDATE name = @name, " + column + " = " + better + "(COALESCE(" + column + ", @high), @high)", connection))
		{
			connection.Open();
			command.Parameters.AddWithValue("@id", playerID);
			command.Parameters.AddWithValue("@name", playerName);
			command.Parameters.AddWithValue("@high", high);
			command.ExecuteNonQuery();
		}
	}
	
	// Better records are counted inside SQL, where the player's own value compares exactly.
	private int Rank(MySqlConnection connection, int mode, string playerID)
	{
		string column = columns[mode];
		string better = mode == 0 ? " < " : " > ";
		using(MySqlCommand command = new MySqlCommand("SELECT (SELECT COUNT(*) FROM players o WHERE o." + column + better + "p." + column + ") FROM players p WHERE p.id = @id AND p." + column + " IS NOT NULL", connection))
		{
			command.Parameters.AddWithValue("@id", playerID);
			object count = command.ExecuteScalar();
			int rank = count == null ? 0 : 1 + System.Convert.ToInt32(count);
			return rank > 10000 ? 0 : rank;
		}
	}
	
	private float[] Top(MySqlConnection connection, int mode, out string[] names)
	{
		string column = columns[mode];
		names = new string[10];
		float[] scores = new float[10];
		for(int k = 0; k < 10; k++)
		{
			names[k] = "";
			scores[k] = mode == 0 ? float.MaxValue : 0;
		}
		using(MySqlCommand command = new MySqlCommand("SELECT name, " + column + " FROM players WHERE " + column + " IS NOT NULL ORDER BY " + column + (mode == 0 ? " ASC" : " DESC") + " LIMIT 10", connection))
		using(MySqlDataReader reader = command.ExecuteReader())
		{
			for(int k = 0; reader.Read(); k++)
			{
				names[k] = reader.GetString(0);
				scores[k] = System.Convert.ToSingle(reader.GetValue(1));
			}
		}
		return scores;
	}
}
