/*
 * Serializable data holders for a member id, login credentials, member state, present entries and
 * purchase posts; only MemberData runs code.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


[System.Serializable()]
public class MemberIdData{
	public int id;
}

[System.Serializable()]
public class AuthData{
	public string uuid;
	public string pw;
}

[System.Serializable()]
public class MemberData{

	public string TMemberId;
	public int RubyNum;
	public int NowRerickCount;
	public int AdRate;
	public int AdTimer;

    /// <summary>
    /// Seeds rubies and the Rerick count from PlayerPrefs, which returns 0 for keys never saved;
    /// the other fields keep their type defaults.
    /// </summary>
    public MemberData()
	{
		RubyNum = PlayerPrefs.GetInt("RubyNum");
		NowRerickCount = PlayerPrefs.GetInt("NowRerickCount");
	}
}

[System.Serializable()]
public class PresentData{

	public int id;
	public int state;
	public int t_member_id_to;
	public int item_type;
	public int item_id;
	public int item_num;
	public string message;
	public string memo1;
	public string memo2;
}

/// <summary>
/// One store purchase as posted to the server for verification.
/// </summary>
[System.Serializable()]
public class postData{
	public string product_id;
	public string product_name;
	public string transaction_id;
	public string receipt;
}
