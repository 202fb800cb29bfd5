/*
 * Singleton that stores and reads per-stage rankings through the NCMB library, one request at a
 * time. CallSendRank or CallGetRank refuses to start while accessFlg is set. Otherwise it resets
 * returnServer, stores the callback, sets the flag and a ten-second budget, then starts a chain of
 * async calls. FixedUpdate spends the budget and calls AccessFailure when it runs out. Either
 * AccessSuccess or AccessFailure clears the flag and hands returnServer to the stored callback,
 * and the async callbacks drop their results once the flag is cleared. Awake creates or reloads
 * the user id that marks this player's records.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

public class NiftyNetwork : SingletonCustom<NiftyNetwork>
{
	//RankListの数
	private const int MAX_RANKING_NUM = 500;
	//通信以上時にタイムオーバーにする時間
	private const float MAX_ACCESS_TIME = 10f;
	
	/// <summary>
	/// PlayerPrefs keys: DEFINE_SIGN_UP stays 0 until Awake has stored a generated id under
	/// DEFINE_USER_ID, then becomes 1.
	/// </summary>
	public const string DEFINE_SIGN_UP = "DEFINE_SIGN_UP";
	public const string DEFINE_USER_ID = "DEFINE_USER_ID";
	public const string DEFINE_STAGE_SCORE = "DEFINE_STAGE_SCORE";

	/// <summary>
	/// Column names on StageRanking_&lt;stageNum&gt; records; SendRankAsync writes all five and
	/// GetRankAsync reads them back.
	/// </summary>
	public const string FIELD_USER_ID = "userId";
	public const string FIELD_USER_NAME = "userName";
	public const string FIELD_SCORE = "score";
	public const string FIELD_SWORD = "sword";
	public const string FIELD_TIME = "time";

	//完了時に返すコールバック
	public delegate void CompleteServer( ReturnServer server );
	/// <summary>
	/// Only one callback is held, and each new request replaces it, so requests are refused while
	/// one is in flight.
	/// </summary>
	private CompleteServer callbackServer;
	//返すデータ
	public ReturnServer returnServer;


	//通信中かどうか
	[SerializeField]
	bool accessFlg = false;
	//通信の許容限界時間
	float accessTime = 0;
	//自分のID
	public string userId = string.Empty;


	/// <summary>
	/// On first run a 20-character id is generated, and both keys are saved together; later runs
	/// read the same id back.
	/// </summary>
	private void Awake()
	{
		if( PlayerPrefs.GetInt( DEFINE_SIGN_UP , 0 ) == 0 ) {
			userId = GenerateId(20);
			PlayerPrefs.SetString( DEFINE_USER_ID , userId );
			PlayerPrefs.SetInt( DEFINE_SIGN_UP , 1 );
			PlayerPrefs.Save();
		} else {
			userId = PlayerPrefs.GetString( DEFINE_USER_ID );
		}
	}


	/// <summary>
	/// The countdown runs in fixed steps; once it reaches zero, AccessFailure ends the request, and
	/// a late server reply then sees accessFlg false and is ignored.
	/// </summary>
	void FixedUpdate()
	{
		//通信中なら
		if( accessFlg ) {

			//一定時間が経過したら強制終了
			if( accessTime > 0 ) {
				accessTime -= Time.deltaTime;
			} else {
				//タイムオーバー
				AccessFailure();
			}
		}
	}


	//ランキングに送る
	public void CallSendRank( int stageNum , string userName , int score , int sword , CompleteServer _callback = null )
	{

		// A busy call returns silently, and its callback is never invoked.
		if( accessFlg ) {
			//通信中なら返す
			return;
		}

		//通信中
		callbackServer = _callback;

		// Resets success to false and myNum to 99999 before the new request fills them in.
		returnServer.Init();

		accessFlg = true;
		accessTime = MAX_ACCESS_TIME;

		SendRankAsync( stageNum , userName , score , sword );

	}

	//ランキングを取得する
	public void CallGetRank( int stageNum , CompleteServer _callback = null)
	{

		if( accessFlg ) {
			//通信中なら返す
			return;
		}

		//通信中
		callbackServer = _callback;

		returnServer.Init();

		accessFlg = true;
		accessTime = MAX_ACCESS_TIME;

		GetRankAsync( stageNum );
	}

	/// <summary>
	/// The flag is cleared before the callback runs, so the callback itself can start the next
	/// request.
	/// </summary>
	public void AccessSuccess()
	{
		//成功
		accessFlg = false;
		accessTime = 0;


		returnServer.success = true;
		if( callbackServer != null ) {
			// ReturnServer is a struct, so the callback gets a copy, but rankList is an array
			// shared with this copy.
			callbackServer(returnServer);
		}
	}

	/// <summary>
	/// Reached from async error branches and from the FixedUpdate timeout alike.
	/// </summary>
	public void AccessFailure()
	{
		//失敗
		accessFlg = false;
		accessTime = 0;

		returnServer.success = false;
		if( callbackServer != null ) {
			callbackServer( returnServer );
		}
	}


	//-------------------------------
	//		リアクションで用いるデータ
	//-------------------------------

	public struct ReturnServer {
		public bool success;
		public RankListData rankListData;
		public void Init()
		{
			success = false;
			rankListData.Init();
		}
	}

	public struct RankListData {
		//プレイヤーの順位
		public int myNum;
		//ランキングデータ
		public RankData[] rankList;
		public void Init()
		{
			// Rank placeholder that GetRankAsync overwrites once it finds the player or counts the
			// records.
			myNum = 99999;
		}
	}

	//ランキングデータ
	public struct RankData {
		public int num;
		public string userId;
		public string userName;
		public int sword;
		public int score;
		public DateTime dateTime;

		public void Init()
		{
			num = 99999;
			userId = string.Empty;
			userName = string.Empty;
			sword = 0;
			score = 0;
			dateTime = new DateTime();

		}
	}


	//非同期関係
	//-------------------------------
	//	ランキングに送る
	//-------------------------------
	private void SendRankAsync( int stageNum , string userName , int score , int sword )
	{
		//現在の時刻を取得
		NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject>( "NowTime" );
			// The NowTime record is read, changed and saved only so the server stamps a new
			// UpdateDate, which becomes the time written on the ranking.
			query.FindAsync( ( List<NCMB.NCMBObject> objectList , NCMB.NCMBException e )  => {

			//強制終了してたら
			if( !accessFlg ) {
				return;
			}
				
			if ( e != null ) {
				//エラー
				AccessFailure();
			} else {
				objectList[0]["field"] = 0;

				//時刻を更新
				objectList[0].SaveAsync( ( NCMB.NCMBException e2 ) => {
					//エラー時の処理
					if( e2 != null ) {
						AccessFailure();
					} else {

						//現在の時刻を取得
						DateTime nowDateTime = objectList[0].UpdateDate.Value;

						//CustomIdが一致するやつを探す
						NCMB.NCMBQuery<NCMB.NCMBObject> query2 = new NCMB.NCMBQuery<NCMB.NCMBObject>( "StageRanking_" + stageNum );
							// Finds this player's records, oldest created first, so the same
							// record is reused on every send.
							query2.WhereEqualTo( FIELD_USER_ID , this.userId );
							query2.OrderByAscending( "createDate" );

						query2.FindAsync( (List<NCMB.NCMBObject> rankList , NCMB.NCMBException e3 ) => {

							//強制終了してたら
							if( !accessFlg ) {
								return;
							}

							if( e3 != null ) {
								//エラー
								AccessFailure();
							}
							else {

							NCMB.NCMBObject ranking = null;

							// Reuses the oldest matching record, or creates one when the player
							// has none; the score is written as given, not compared with the
							// stored one.
							if( rankList.Count != 0 ) {  //自分のランキングがあったら
									ranking = rankList[0];
								} else {  //無かったら
									ranking = new NCMB.NCMBObject( "StageRanking_" + stageNum );
								}

								ranking[FIELD_USER_ID] = this.userId;
								ranking[FIELD_USER_NAME] = userName;
								ranking[FIELD_SCORE] = score;
								ranking[FIELD_SWORD] = sword;
								// The server timestamp from NowTime, not the device clock.
								ranking[FIELD_TIME] = nowDateTime;
								
								ranking.SaveAsync( (NCMB.NCMBException e4 ) => {

									//強制終了してたら
									if( !accessFlg ) {
										return;
									}

									if( e4 != null ) {
										//失敗
										AccessFailure();
									} else {
										//成功
										AccessSuccess();
									}

								} );
							}
						} );
					}
				});
			}
		} );
	}


	//-------------------------------
	//	ランキングを取得する
	//-------------------------------
	private void GetRankAsync( int stageNum )
	{

		//現在のランキングを取得
		NCMB.NCMBQuery<NCMB.NCMBObject> queryRank = new NCMB.NCMBQuery<NCMB.NCMBObject>( "StageRanking_" + stageNum );
		// Fetches up to 500 records with a nonzero score, highest first, with ties going to the
		// earlier updateDate.
		queryRank.Limit = MAX_RANKING_NUM;
		queryRank.WhereNotEqualTo( FIELD_SCORE ,0 );
		queryRank.AddDescendingOrder( FIELD_SCORE );
		queryRank.AddAscendingOrder( "updateDate" );
		queryRank.FindAsync( ( List<NCMB.NCMBObject> rankList , NCMB.NCMBException e ) => {
			//強制終了してたら
			if( !accessFlg ) {
				return;
			}

			//エラー時の処理
			if( e != null ) {
				AccessFailure();
			} else {

				bool flg = false;

				//ランキングのデータを格納
				returnServer.rankListData.rankList = new RankData[rankList.Count];

				// Ranks follow list order, so equal scores still get distinct numbers 1..N, and
				// stored times are shifted forward nine hours.
				for( int i = 0 ; i < returnServer.rankListData.rankList.Length ; i++ ) {

					//順位
					returnServer.rankListData.rankList[i].num = i + 1;

					//ユーザーID
					returnServer.rankListData.rankList[i].userId = System.Convert.ToString( rankList[i][FIELD_USER_ID] );

					//ユーザーネーム
					returnServer.rankListData.rankList[i].userName = System.Convert.ToString( rankList[i][FIELD_USER_NAME] );

					//刀を破壊した回数
					returnServer.rankListData.rankList[i].score = System.Convert.ToInt32( rankList[i][FIELD_SCORE] );

					//刀の残り本数
					returnServer.rankListData.rankList[i].sword = System.Convert.ToInt32( rankList[i][FIELD_SWORD] );

					//記録更新時刻を書き込む
					returnServer.rankListData.rankList[i].dateTime = System.Convert.ToDateTime( rankList[i][FIELD_TIME] ).AddHours( 9 );

					//自分か?
					if( returnServer.rankListData.rankList[i].userId == userId ) {
						//自分がランキング入りしている
						flg = true;

						//順位確定
						returnServer.rankListData.myNum = i + 1;
					}
				   }

				// A player found in the fetched list already has myNum set, so no second query is
				// needed.
				if( flg ) {
					//ランキング入りしている場合
					AccessSuccess();
				} else {

					//自分の記録を取得
					NCMB.NCMBQuery<NCMB.NCMBObject> queryScore = new NCMB.NCMBQuery<NCMB.NCMBObject>( "StageRanking_" + stageNum );
					queryScore.WhereNotEqualTo( FIELD_SCORE , 0 );
					queryScore.AddDescendingOrder( FIELD_SCORE );
					queryScore.AddAscendingOrder( "updateDate" );
					// Counts every nonzero record under the same filter and sets myNum to count +
					// 1, placing the player after them; with 37 records, myNum becomes 38.
					queryScore.CountAsync( ( int count , NCMB.NCMBException e2 ) =>{
				
						//強制終了してたら
						if( !accessFlg ) {
							return;
						}

						if( e2 != null ) {
							//エラー
							AccessFailure();
						} else {

							//ランキングに居ないなら
							returnServer.rankListData.myNum = count + 1;

							AccessSuccess();
						}
					} );
				}
			   }

			} );
	}

	//userId生成
	private static string GenerateId( int length )
	{
		System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder( length );
		for( int i = 0 ; i < length ; i++ ) {
			// Random.Range with int arguments excludes the upper bound, so index always falls
			// inside the alphabet.
			int index = UnityEngine.Random.Range( 0 , "123456789abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ".Length );
			char c = "123456789abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ"[index];
			resultBuilder.Append( c );
		}
		return resultBuilder.ToString();
	}

	//通信中ならtrueを返す
	public bool GetAccessFlg()
	{
		return accessFlg;
	}

}
