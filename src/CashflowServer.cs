/*
 * Declares data holders with public fields. CashflowServer and CashflowResult take their values
 * either field by field or through a constructor that sets every field. RankingData groups a list
 * of UserRanking entries with a position, a score and error strings. ServerData names three
 * ranking scopes as string constants and a callback type for key lookups.
 */
using System;
using System.Collections.Generic;

public class CashflowServer {
	//probably very few users and positions will need to be saved. to save bandwith short names will be used
	public float c;
	public string h;
	public string r;
	public int v;

	public CashflowServer() {

	}

	public CashflowServer(float c1, string h1, string r1, int v1) {
		this.c=c1;
		this.h=h1;
		this.r=r1;
		this.v=v1;
	}
}

public class CashflowResult {
	public int u;
	public float c;
	public int e;
	public string msg;
	
	public CashflowResult() {}
	/// <summary>
	/// Parameter order is u, c, e, m, not the field order, so callers must pass values in this
	/// order.
	/// </summary>
	public CashflowResult(int u1, float c1, int e1, string m1) {
			this.c = c1;
			this.u = u1;
			this.e = e1;
			this.msg = m1;
	}
}

public class RankingData
{
	public System.Collections.Generic.List<UserRanking> ranking;
	public double pos;
	public double score;
	public string error;
	public string error_code;
}

public class ServerData
{
	public delegate void GetKey_Delegate(System.Object value);

	public static readonly System.String RANK_FRIENDS = "friends";
	public static readonly System.String RANK_COUNTRY = "country";
	public static readonly System.String RANK_WORLD = "world";

	public static void setKeyValue(string key, object value){
	}

	public static void getKeyValue(string key, GetKey_Delegate callback){
	}

	public static void getRanking(int n_results, string ranking_type, Connection.GeneralCallback callback)
	{
	}
}
