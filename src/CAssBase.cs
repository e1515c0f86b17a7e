//---------------------------------------------
// アセットのベースクラス
//---------------------------------------------


public class CAssBase {
// データの種類
	public enum ETYPE {
		EWORLD,				//!< ワールド
		ESTAGE,				//!< ステージ
		EMISSION,			//!< ミッション
		EMISSIONCONDITION,	//!< ミッション条件
		ETARGETANIMAL,		//!< ターゲット動物
		EREWARDITEM,		//!< 報酬アイテム
		EEFFECT,			//!< エフェクト
		ESTORE,				//!< ストア
		ESOUND,				//!< サウンド
		EITEM,				//!< アイテム
		ESTRINGUI,			//!< 文字データ
		EPET,				//!< ペット
		EINGAMEOBJECT,		//!< ゲームオブジェ
		EMENT,				//!< 啓蒙
		EREQUEST,			//!< リクエスト
		ETILESTATE,			//!< 地形状態のデータ
		ETILETYPE,			//!< 地形種類データ
		ESTAGETILECOLORPOS,	//!<ステージ地形色位置データ
		ESLOTITEM,			//!<スロットアイテムデータ
		ETUTORIAL,			//!<チュートリアルデータ
		EADREWARD,			//!<ADリワードデータ
		EHELPMENT,			//!<ヘルプ啓蒙データ
		EFORCETUTO,			//!<強制誘導データ
		EMAIL,				//!<メールデータ
		EFALLANIMAL,		//!<落下動物データ
		/// <summary>
		/// Keep this last: it equals the number of kinds above. Members take implicit positional
		/// values, so inserting a kind shifts every later value.
		/// </summary>
		ETYPE_MAX,
	}
	
	public int				m_id;				//!< ID
	public string			m_name;				//!< 名前
	/// <summary>
	/// Stays null until SetCallbackFunc is called; null means no extra post-load step.
	/// </summary>
	public AssetFunc		m_pCallback;		//!< 個別解析追加関数

	public CAssBase( int id, string pName ){
		m_id = id;
		m_name = pName;
		m_pCallback = null;
	}

	public CAssBase(){
		m_id = 0;
		m_name = string.Empty;
		m_pCallback = null;
	}

	~CAssBase(){
	}
	
	/**
	 * 読み込み後に行う追加処理をセット.
	 */
	public void SetCallbackFunc( AssetFunc func ){
		m_pCallback = func;
	}
	
}
