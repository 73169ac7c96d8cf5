using System.IO;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// A MonoBehaviour in type only: every member shown is static except printException, so callers
/// reach everything as GameManager.X without an instance, and the state lives on the type rather
/// than on any scene object, surviving scene loads.
/// </summary>
public class GameManager : MonoBehaviour {
    /// <summary>
    /// Sent as application_version in the body of every request that Ajax builds, except
    /// master-file downloads, whose body Ajax drops before sending.
    /// </summary>
    public const int APP_VER = 10022;

    /// <summary>
    /// API_HOST serves the PHP endpoints, MST_HOST serves both master files and other resources,
    /// and WEB_HOST the web pages; because all of these are const, the base strings below are
    /// joined at compile time.
    /// </summary>
    public const string API_HOST = "v1api.appservice.example", MST_HOST = "v1static.appservice.example", WEB_HOST = "v1web.appservice.example";
    public const string HTTP_PROT = "https://";
    /// <summary>
    /// Ajax forms an endpoint as API_BASE, then the API name, then ".php", and a master download
    /// URL as MST_BASE followed by the "file" value of that master's mstlist entry.
    /// </summary>
    public const string API_BASE = HTTP_PROT + API_HOST + "/1.0/", MST_BASE = HTTP_PROT + MST_HOST + "/resource/mst/", DAT_BASE = HTTP_PROT + MST_HOST + "/resource/", WEB_BASE = HTTP_PROT + WEB_HOST + "/";

    //ゲームステータス
    public const int GAMESTT_INITIALIZE			= 0;		//イニシャライズから
    /// <summary>
    /// gamestatus holds one of these codes and is compared by size, not just equality:
    /// CheckMasterVer returns at once while gamestatus is below GAMESTT_TUTORIAL_END (6), so the
    /// numeric values, not the order of declaration, decide which states count as before the end of
    /// the tutorial. GotoManager can store any of them just before loading the QuestManager scene.
    /// </summary>
    public const int GAMESTT_DOWNLOADING		= 1;		//リソースのダウンロード中
    public const int GAMESTT_DLEND				= 2;		//リソースのダウンロード完了
    public const int GAMESTT_INPUT_NAME_END		= 3;		//プレイヤー名が入力済みから
    public const int GAMESTT_INPUT_NAME			= 4;		//プレイヤー名の入力開始
    public const int GAMESTT_TUTORIAL			= 5;		//チュートリアル開始
    public const int GAMESTT_TUTORIAL_END		= 6;		//チュートリアル終了
    public const int GAMESTT_STAGE_START		= 7;		//ホーム画面から

    /// <summary>
    /// Sizes in bits for the Rijndael cipher in requestEncrypt and responseDecrypt; with 256 for
    /// both, the UTF-8 bytes of a key string and of the IV string must each come to exactly 32, or
    /// creating the encryptor or decryptor fails.
    /// </summary>
    const int BlockSize = 256;
    const int KeySize = 256;

	/**
	 * static
	 */
	public static List<System.Collections.Hashtable> DUMMY_DECK = new List<System.Collections.Hashtable> {
			Json.Decode(
				"{" +
					"\"user_savior_id\":14,\"deck_id\":1,\"_id\":1,\"member_type\":1,\"disp_order\":1," +
					"\"get_savior\":[" +
						"{" +
							"\"str\":10,\"def\":100,\"int\":10,\"weapon_id\":1,\"finisher_id\":0," +
							"\"impair\":0,\"matk\":100,\"mnd\":10,\"atk\":100,\"vit\":10,\"mdef\":100," +
							"\"_id\":1,\"luc\":10,\"user_savior_id\":14," +
							"\"savior_mst\":{" +
								"\"savior_name\":\"プシュケ\"," +
								"\"str\":10,\"param_grow_type\":1,\"madness_resistance\":0,\"awake_max_level\":40,\"awake_count\":2,\"age_grow\":0," +
								"\"weapon_id\":1,\"exp_bonus\":0,\"resource_version\":1,\"curse_resistance\":0,\"gut\":10,\"mnd\":10,\"earth_resistance\":0," +
								"\"vit\":10,\"int\":10,\"luc\":10,\"price\":100,\"status_resistance\":0,\"con\":10,\"age\":14,\"palsy_resistance\":0," +
								"\"dex\":10,\"agl\":10,\"dress_id\":1,\"ice_resistance\":0,\"near_suitable\":0,\"mixable\":1,"+
								"\"hurt_resistance\":0,\"sellable\":1,\"savior_id\":1,\"far_suitable\":0,\"unit_id\":1,\"thunder_resistance\":0," +
								"\"shine_resistance\":0,\"catchable\":1,\"magic_suitable\":0,\"stm\":10,\"fire_resistance\":0,\"grow_type\":1,"+
								"\"dark_resistance\":0,\"dictionary_no\":1,\"class\":4,\"max_level\":20" +
							"}," +
							"\"con\":10,\"age\":14,\"gut\":10,\"dex\":10,\"agl\":10,\"dress_id\":1," +
							"\"skill_data\":[" +
								"{" +
									"\"skill_id\":1,\"skill_type\":2," +
									"\"dress_skill_mst\":{" +
										"\"passive_skill_mst\":{" +
											"\"description\":\"せつめいぶん\",\"passive_skill_id\":1," +
											"\"proc_data\":[" +
												"{" +
													"\"work_terms\":\"0\",\"proc_param\":\"0@0@0@0@0@150@0@0\",\"proc_type\":\"101\"" +
												"}" +
											"]," +
											"\"passive_skill_name\":\"ペルソナ1\"" +
										"}," +
										"\"effect\":\"1\"," +
										"\"learn_data\":[" +
											"{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"},{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"}" +
										"]," +
										"\"idx\":1" +
									"}," +
									"\"idx\":1" +
								"}" +
							"]," +
							"\"hp\":100,\"ap\":100,\"exp\":0,\"awake\":0,\"savior_id\":1,\"battle_type\":1,\"ref\":0,\"prisoner\":0," +
							"\"stm\":10,\"level\":1,\"unit_id\":1,\"class\":1,\"favorite\":0" +
						"}" +
					"]," +
				"\"ref\":0" +
				"}"
			),
			Json.Decode(
				"{" +
					"\"user_savior_id\":14,\"deck_id\":1,\"_id\":1,\"member_type\":1,\"disp_order\":1," +
					"\"get_savior\":[" +
						"{" +
							"\"str\":10,\"def\":100,\"int\":10,\"weapon_id\":1,\"finisher_id\":0," +
							"\"impair\":0,\"matk\":100,\"mnd\":10,\"atk\":100,\"vit\":10,\"mdef\":100," +
							"\"_id\":1,\"luc\":10,\"user_savior_id\":14," +
							"\"savior_mst\":{" +
								"\"savior_name\":\"プシュケ２\"," +
								"\"str\":10,\"param_grow_type\":1,\"madness_resistance\":0,\"awake_max_level\":40,\"awake_count\":2,\"age_grow\":0," +
								"\"weapon_id\":1,\"exp_bonus\":0,\"resource_version\":1,\"curse_resistance\":0,\"gut\":10,\"mnd\":10,\"earth_resistance\":0," +
								"\"vit\":10,\"int\":10,\"luc\":10,\"price\":100,\"status_resistance\":0,\"con\":10,\"age\":14,\"palsy_resistance\":0," +
								"\"dex\":10,\"agl\":10,\"dress_id\":1,\"ice_resistance\":0,\"near_suitable\":0,\"mixable\":1," +
								"\"hurt_resistance\":0,\"sellable\":1,\"savior_id\":1,\"far_suitable\":0,\"unit_id\":1,\"thunder_resistance\":0," +
								"\"shine_resistance\":0,\"catchable\":1,\"magic_suitable\":0,\"stm\":10,\"fire_resistance\":0,\"grow_type\":1," +
								"\"dark_resistance\":0,\"dictionary_no\":1,\"class\":4,\"max_level\":20" +
							"}," +
							"\"con\":10,\"age\":14,\"gut\":10,\"dex\":10,\"agl\":10,\"dress_id\":1," +
							"\"skill_data\":[" +
								"{" +
									"\"skill_id\":1,\"skill_type\":2," +
									"\"dress_skill_mst\":{" +
										"\"passive_skill_mst\":{" +
											"\"description\":\"せつめいぶん\",\"passive_skill_id\":1," +
											"\"proc_data\":[" +
												"{" +
													"\"work_terms\":\"0\",\"proc_param\":\"0@0@0@0@0@150@0@0\",\"proc_type\":\"101\"" +
												"}" +
											"]," +
											"\"passive_skill_name\":\"ペルソナ1\"" +
										"}," +
										"\"effect\":\"1\"," +
										"\"learn_data\":[" +
											"{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"},{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"}" +
										"]," +
										"\"idx\":1" +
									"}," +
									"\"idx\":1" +
								"}" +
							"]," +
							"\"hp\":100,\"ap\":100,\"exp\":0,\"awake\":0,\"savior_id\":1,\"battle_type\":1,\"ref\":0,\"prisoner\":0," +
							"\"stm\":10,\"level\":1,\"unit_id\":1,\"class\":1,\"favorite\":0" +
						"}" +
					"]," +
				"\"ref\":0" +
				"}"
			),
			Json.Decode(
				"{" +
					"\"user_savior_id\":14,\"deck_id\":1,\"_id\":1,\"member_type\":1,\"disp_order\":1," +
					"\"get_savior\":[" +
						"{" +
							"\"str\":10,\"def\":100,\"int\":10,\"weapon_id\":1,\"finisher_id\":0," +
							"\"impair\":0,\"matk\":100,\"mnd\":10,\"atk\":100,\"vit\":10,\"mdef\":100," +
							"\"_id\":1,\"luc\":10,\"user_savior_id\":14," +
							"\"savior_mst\":{" +
								"\"savior_name\":\"プシュケ３\"," +
								"\"str\":10,\"param_grow_type\":1,\"madness_resistance\":0,\"awake_max_level\":40,\"awake_count\":2,\"age_grow\":0," +
								"\"weapon_id\":1,\"exp_bonus\":0,\"resource_version\":1,\"curse_resistance\":0,\"gut\":10,\"mnd\":10,\"earth_resistance\":0," +
								"\"vit\":10,\"int\":10,\"luc\":10,\"price\":100,\"status_resistance\":0,\"con\":10,\"age\":14,\"palsy_resistance\":0," +
								"\"dex\":10,\"agl\":10,\"dress_id\":1,\"ice_resistance\":0,\"near_suitable\":0,\"mixable\":1," +
								"\"hurt_resistance\":0,\"sellable\":1,\"savior_id\":1,\"far_suitable\":0,\"unit_id\":1,\"thunder_resistance\":0," +
								"\"shine_resistance\":0,\"catchable\":1,\"magic_suitable\":0,\"stm\":10,\"fire_resistance\":0,\"grow_type\":1," +
								"\"dark_resistance\":0,\"dictionary_no\":1,\"class\":4,\"max_level\":20" +
							"}," +
							"\"con\":10,\"age\":14,\"gut\":10,\"dex\":10,\"agl\":10,\"dress_id\":1," +
							"\"skill_data\":[" +
								"{" +
									"\"skill_id\":1,\"skill_type\":2," +
									"\"dress_skill_mst\":{" +
										"\"passive_skill_mst\":{" +
											"\"description\":\"せつめいぶん\",\"passive_skill_id\":1," +
											"\"proc_data\":[" +
												"{" +
													"\"work_terms\":\"0\",\"proc_param\":\"0@0@0@0@0@150@0@0\",\"proc_type\":\"101\"" +
												"}" +
											"]," +
											"\"passive_skill_name\":\"ペルソナ1\"" +
										"}," +
										"\"effect\":\"1\"," +
										"\"learn_data\":[" +
											"{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"},{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"}" +
										"]," +
										"\"idx\":1" +
									"}," +
									"\"idx\":1" +
								"}" +
							"]," +
							"\"hp\":100,\"ap\":100,\"exp\":0,\"awake\":0,\"savior_id\":1,\"battle_type\":1,\"ref\":0,\"prisoner\":0," +
							"\"stm\":10,\"level\":1,\"unit_id\":1,\"class\":1,\"favorite\":0" +
						"}" +
					"]," +
					"\"ref\":0" +
				"}"
			),
			Json.Decode(
				"{" +
					"\"user_savior_id\":14,\"deck_id\":1,\"_id\":1,\"member_type\":1,\"disp_order\":1," +
					"\"get_savior\":[" +
						"{" +
							"\"str\":10,\"def\":100,\"int\":10,\"weapon_id\":1,\"finisher_id\":0," +
							"\"impair\":0,\"matk\":100,\"mnd\":10,\"atk\":100,\"vit\":10,\"mdef\":100," +
							"\"_id\":1,\"luc\":10,\"user_savior_id\":14," +
							"\"savior_mst\":{" +
								"\"savior_name\":\"プシュケ４\"," +
								"\"str\":10,\"param_grow_type\":1,\"madness_resistance\":0,\"awake_max_level\":40,\"awake_count\":2,\"age_grow\":0," +
								"\"weapon_id\":1,\"exp_bonus\":0,\"resource_version\":1,\"curse_resistance\":0,\"gut\":10,\"mnd\":10,\"earth_resistance\":0," +
								"\"vit\":10,\"int\":10,\"luc\":10,\"price\":100,\"status_resistance\":0,\"con\":10,\"age\":14,\"palsy_resistance\":0," +
								"\"dex\":10,\"agl\":10,\"dress_id\":1,\"ice_resistance\":0,\"near_suitable\":0,\"mixable\":1," +
								"\"hurt_resistance\":0,\"sellable\":1,\"savior_id\":1,\"far_suitable\":0,\"unit_id\":1,\"thunder_resistance\":0," +
								"\"shine_resistance\":0,\"catchable\":1,\"magic_suitable\":0,\"stm\":10,\"fire_resistance\":0,\"grow_type\":1," +
								"\"dark_resistance\":0,\"dictionary_no\":1,\"class\":4,\"max_level\":20" +
							"}," +
							"\"con\":10,\"age\":14,\"gut\":10,\"dex\":10,\"agl\":10,\"dress_id\":1," +
							"\"skill_data\":[" +
								"{" +
									"\"skill_id\":1,\"skill_type\":2," +
									"\"dress_skill_mst\":{" +
										"\"passive_skill_mst\":{" +
											"\"description\":\"せつめいぶん\",\"passive_skill_id\":1," +
											"\"proc_data\":[" +
												"{" +
													"\"work_terms\":\"0\",\"proc_param\":\"0@0@0@0@0@150@0@0\",\"proc_type\":\"101\"" +
												"}" +
											"]," +
											"\"passive_skill_name\":\"ペルソナ1\"" +
										"}," +
										"\"effect\":\"1\"," +
										"\"learn_data\":[" +
											"{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"},{" +
												"\"learn_value\":\"1\",\"learn_terms\":\"1\"" +
											"}" +
										"]," +
										"\"idx\":1" +
									"}," +
									"\"idx\":1" +
								"}" +
							"]," +
							"\"hp\":100,\"ap\":100,\"exp\":0,\"awake\":0,\"savior_id\":1,\"battle_type\":1,\"ref\":0,\"prisoner\":0," +
							"\"stm\":10,\"level\":1,\"unit_id\":1,\"class\":1,\"favorite\":0" +
						"}" +
					"]," +
				"\"ref\":0" +
				"}"
			)
		};
	/// <summary>
	/// Decoded once, when the class is first used, from the JSON literal below; the tabs and CR/LF
	/// pairs are only JSON whitespace. It holds one wave with two winning conditions and three
	/// monster entries with idx 1 to 3, of which only idx 1 has leader true. A parse failure here
	/// would fail the type initializer, making every later GameManager access throw
	/// TypeInitializationException.
	/// </summary>
	public static Hashtable DUMMY_QUEST = Json.Decode(
			"{" +
			"\t\t\t\"now_act\":\t\t\t\t\t50,\t\t\t\r\n" +
			"\t\t\t\"act_receover_date\":\t\t\t0,\t\t\t\r\n" +
			"\t\t\t\"before_scenario_id\":\t\t\tnull,\t\t\r\n" +
			"\t\t\t\"after_scenario_id\":\t\t\tnull,\t\t\r\n" +
			"\t\t\t\"boss_before_scenario_id\":\tnull,\t\t\r\n" +
			"\t\t\t\"boss_after_scenario_id\":\t\tnull,\t\t\r\n" +
			"\t\t\t\"battle_data\":\t\t\t\t[\t\t\t\t\r\n" +
			"\t\t\t\t{\r\n" +
			"\t\t\t\t\t\"wave\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\"before_scenario_id\":\t\t\tnull,\t\r\n" +
			"\t\t\t\t\t\"after_scenario_id\":\t\t\tnull,\t\r\n" +
			"\t\t\t\t\t\"win_terms_message\":\t\t\t\"勝利条件:3ターン後に敵を殲滅\",\t\r\n" +
			"\t\t\t\t\t\"lose_terms_message\":\t\t\t\"敗北条件\",\t\r\n" +
			"\t\t\t\t\t\"winning_terms_data\":\t\t\t[\t\t\t\t\r\n" +
			"\t\t\t\t\t\t{\r\n" +
			"\t\t\t\t\t\t\t\"winning_terms\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"winning_value\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"logical_terms\":\t\t\t\t1\t\t\t\r\n" +
			"\t\t\t\t\t\t},{\r\n" +
			"\t\t\t\t\t\t\t\"winning_terms\":\t\t\t\t2,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"winning_value\":\t\t\t\t3,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"logical_terms\":\t\t\t\t1\t\t\t\r\n" +
			"\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t],\r\n" +
			"\t\t\t\t\t\"monster_data\":\t\t\t\t[\t\t\t\t\r\n" +
			"\t\t\t\t\t\t{\r\n" +
			"\t\t\t\t\t\t\t\"monster_id\":\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"idx\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"leader\":\t\t\t\t\t\ttrue,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_x\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_y\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_z\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"gold\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"exp\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_type\":\t\t\t\t2,\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_id\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_num\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"monster_mst\":{\r\n" +
			"\t\t\t\t\t\t\t\t\"attack_count\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_skill_id\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"madness_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"def\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"shine_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"ai_mst\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"checkkey\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"_id\":1\r\n" +
			"\t\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\t\"_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ai_data\":[\r\n" +
			"\t\t\t\t\t\t\t\t\t\t{\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"search_terms\":\"1\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value1\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value2\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value3\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value4\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value5\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms2\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms1\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"action_target\":\"1\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms3\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms4\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms5\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"rate\":\"10000\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"action_type\":\"2\"\r\n" +
			"\t\t\t\t\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t\t\t\t\t]\r\n" +
			"\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\"curse_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"thunder\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"matk\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"atk\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"earth_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"palsy_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"mdef\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"_id\":2,\r\n" +
			"\t\t\t\t\t\t\t\t\"thunder_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"critical\":5,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_id\":2,\r\n" +
			"\t\t\t\t\t\t\t\t\"shine\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"status_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"resource_version\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"agl\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"ice_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"hp\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"hurt_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"dark_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"checkkey\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\"monster_id\":2,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"_id\":2\r\n" +
			"\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\"battle_type\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"dark\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_name\":\"モンスターB\",\r\n" +
			"\t\t\t\t\t\t\t\t\"ice\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"size\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"fire_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"fire\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"earth\":0\r\n" +
			"\t\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t\t},{\r\n" +
			"\t\t\t\t\t\t\t\"monster_id\":\t\t\t\t\t2,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"idx\":\t\t\t\t\t\t2,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"leader\":\t\t\t\t\t\tfalse,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_x\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_y\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_z\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"gold\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"exp\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_type\":\t\t\t\t3,\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_id\":\t\t\t\t2,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_num\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"monster_mst\":{\r\n" +
			"\t\t\t\t\t\t\t\t\"attack_count\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_skill_id\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"madness_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"def\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"shine_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"ai_mst\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"checkkey\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"_id\":1\r\n" +
			"\t\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\t\"_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ai_data\":[\r\n" +
			"\t\t\t\t\t\t\t\t\t\t{\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"search_terms\":\"1\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value1\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value2\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value3\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value4\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value5\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms2\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms1\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"action_target\":\"1\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms3\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms4\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms5\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"rate\":\"10000\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"action_type\":\"2\"\r\n" +
			"\t\t\t\t\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t\t\t\t\t]\r\n" +
			"\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\"curse_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"thunder\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"matk\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"atk\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"earth_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"palsy_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"mdef\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"thunder_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"critical\":5,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"shine\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"status_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"resource_version\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"agl\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"ice_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"hp\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"hurt_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"dark_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"checkkey\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\"monster_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"_id\":1\r\n" +
			"\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\"battle_type\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"dark\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_name\":\"モンスターA\",\r\n" +
			"\t\t\t\t\t\t\t\t\"ice\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"size\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"fire_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"fire\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"earth\":0\r\n" +
			"\t\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t\t},{\r\n" +
			"\t\t\t\t\t\t\t\"monster_id\":\t\t\t\t\t3,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"idx\":\t\t\t\t\t\t3,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"leader\":\t\t\t\t\t\tfalse,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_x\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_y\":\t\t\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"axis_z\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"gold\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"exp\":\t\t\t\t\t\t10,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_type\":\t\t\t\t6,\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_id\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"drop_data_num\":\t\t\t\t1,\t\t\t\r\n" +
			"\t\t\t\t\t\t\t\"monster_mst\":{\r\n" +
			"\t\t\t\t\t\t\t\t\"attack_count\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_skill_id\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"madness_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"def\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"shine_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"ai_mst\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"checkkey\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\"_id\":1\r\n" +
			"\t\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\t\"_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ai_data\":[\r\n" +
			"\t\t\t\t\t\t\t\t\t\t{\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"search_terms\":\"1\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value1\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value2\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value3\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value4\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"value5\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms2\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms1\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"action_target\":\"1\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms3\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms4\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"terms5\":\"0\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"rate\":\"10000\",\r\n" +
			"\t\t\t\t\t\t\t\t\t\t\t\"action_type\":\"2\"\r\n" +
			"\t\t\t\t\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t\t\t\t\t]\r\n" +
			"\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\"curse_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"thunder\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"matk\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"atk\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"earth_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"palsy_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"mdef\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"ai_id\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"_id\":3,\r\n" +
			"\t\t\t\t\t\t\t\t\"thunder_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"critical\":5,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_id\":3,\r\n" +
			"\t\t\t\t\t\t\t\t\"shine\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"status_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"resource_version\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"agl\":10,\r\n" +
			"\t\t\t\t\t\t\t\t\"ice_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"hp\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"hurt_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"dark_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"checkkey\":{\r\n" +
			"\t\t\t\t\t\t\t\t\t\"monster_id\":3,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\t\"_id\":3\r\n" +
			"\t\t\t\t\t\t\t\t},\r\n" +
			"\t\t\t\t\t\t\t\t\"battle_type\":1,\r\n" +
			"\t\t\t\t\t\t\t\t\"ref\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"dark\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"monster_name\":\"モンスターC\",\r\n" +
			"\t\t\t\t\t\t\t\t\"ice\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"size\":1.5,\r\n" +
			"\t\t\t\t\t\t\t\t\"fire_resistance\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"fire\":0,\r\n" +
			"\t\t\t\t\t\t\t\t\"earth\":0\r\n" +
			"\t\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t\t}\r\n" +
			"\t\t\t\t\t]\r\n" +
			"\t\t\t\t}\r\n" +
			"\t\t\t]\r\n" +
			"\t\t}");

    /// <summary>
    /// Callback shape for a finished request, receiving the request table first and the response
    /// table second; Ajax itself takes the equivalent Action&lt;Hashtable,Hashtable&gt; and calls
    /// it as callback(data, res).
    /// </summary>
    public delegate void onAjaxDone(Hashtable req, Hashtable ret);
	/// <summary>
	/// Passed to DownloadMaster and handed on to DlMasters, which invokes it only once no entry in
	/// mstlist is still flagged for update.
	/// </summary>
	public delegate void onDlMasterDone();

    /// <summary>
    /// Steps of the tutorial, kept as plain ints in tutorialState rather than as this enum;
    /// ShowConnecting compares against Default and PartyStart when it tears down the connecting
    /// overlay.
    /// </summary>
    public enum TutorialState : int {
        Default = 0,
        Start = 1,
        Wave1 = 2,
        Wave2 = 3,
        Wave3 = 4,
        Completed = 5,
        GatyaTop = 6,
        GatyaSummonStart = 7,
        GatyaSummonEnd = 8,
        GatyaScoutStart = 9,
        GatyaScoutEnd = 10,
        SaviorTop = 11,
        PartyStart = 12,
        PartyEnd = 13,
        UnknownError = 14,
    }

	/// <summary>
	/// Ends in a slash so that plain concatenation, as in the three database paths below and in
	/// GetSprite's datapath + name, lands inside the data folder under persistentDataPath.
	/// </summary>
	public static string datapath = Path.Combine(Application.persistentDataPath, "data/");
	public static string masterdbpath = datapath + "master.db";
	public static string userdbpath = datapath + "user.db";
	public static string filedbpath = datapath + "file.db";
	/// <summary>
	/// Lies under streamingAssetsPath, unlike the three databases above, which are kept under
	/// persistentDataPath.
	/// </summary>
	public static string assetsdbpath = Path.Combine(Application.streamingAssetsPath, "empty.db");

	/// <summary>
	/// Opened lazily by DownloadMaster and reused afterwards; while it is null GetSqlCommon and
	/// SimpleSqlSelect run no master query, so GetSql returns an empty list for any master table.
	/// </summary>
	public static SqliteDatabase masterdb = null;
	/// <summary>
	/// Holds per-user tables named after the APIs that fill them; GetSqlCommon and SimpleSqlSelect
	/// replace it with a freshly opened SqliteDatabase on userdbpath whenever a query throws, and
	/// that failed query then yields no rows.
	/// </summary>
	public static SqliteDatabase userdb = null;
    public static SqliteDatabase filedb = null;

    /// <summary>
    /// Back-navigation stack; each entry is a Hashtable with scene, method and mode keys, pushed at
    /// the end by SetBack and popped from the end by CheckBack.
    /// </summary>
    public static
		List<Hashtable> backstack = new List<Hashtable>();
	public static bool isBack = true;
	public static bool obbexist = false;
	public static bool downloaded = false;
	public static int legalver = 0;
	/// <summary>
	/// Set from Connecting.CheckMaster inside CheckMasterVer; once it is true, CheckMasterVer
	/// returns immediately on every later call.
	/// </summary>
	public static bool needreboot = false;

	public static int tutorialleader = 1;
    /// <summary>
    /// Holds one of the TutorialState values as an int; ShowConnecting reads it when the overlay is
    /// destroyed.
    /// </summary>
    public static int tutorialState = (int)TutorialState.Default;
	public static int tutorialid = 1;
	public static bool isTutorial = true;

	/// <summary>
	/// connectorder and connectable are cleared together by ShowConnecting when it destroys the
	/// overlay, but only while tutorialState is Default or PartyStart; in other states they outlive
	/// the overlay.
	/// </summary>
	public static int connectorder = 0;
	public static int connectable = 0;
	public static float connectordertimeout = 0;

	public static string today = null;

	public static bool	isLoginCheck	= false;

	public static int	lasthomelink	= 0;
	public static long	nexthomelinktime= 0;
	public static int lastnews;
	public static string BackContents = string.Empty;
    public static string getBackContents;
    public static List<Hashtable> news;

    /*
     *  user data
     */
    public static string userid, usertoken, contact_id, nickname;

	/*
	 *  master data
	 */
	public static Hashtable mstver = null;
	/// <summary>
	/// mstver maps a master name to the version stored on the device and is saved as JSON to
	/// PlayerPrefs by DlMasters; mstlist maps a master name to its server entry, which
	/// DownloadMaster extends with update and tablename and Ajax reads for the file path. Both must
	/// already be non-null when DownloadMaster runs, because it indexes them directly.
	/// </summary>
	public static Hashtable mstlist = null;

    public static string FadeMode;
    public static string FadeModes;
    public static float StageValue;
    public static int StageValueSet;

    public static string ItemRemove;

    public static int SelectHelp;
    // 動画データ
    public static string movie = "movie.mp4";
    public static bool moviePortrait = true;
	public static bool movieisop = false;

	/// <summary>
	/// Settings on a 0 to 100 scale; players receive the value divided by 100, so the default 50
	/// plays at volume 0.5.
	/// </summary>
	public static int volume_bgm = 50;
	public static int volume_se = 50;
	public static int volume_voice = 50;
	public static int text_speed = 1;

	public static int quality_3d = 2;
	public static int quality_animation = 2;
	public static int push_notification = 1;
	public static int play_movie = 0;
	public static int auto_battle = 0;
	public static int battle_effect = 1;

	/*
	 *  user setting
	 */
	public static int gamestatus = 0;

    /// <summary>
    /// Filled from the get_user response by ReloadUserStatus with direct casts, so that response
    /// must carry every one of these keys with exactly the boxed type cast to.
    /// </summary>
    public static int rank;
    public static int exp;
    public static int gold;
    public static int diamond;
    public static int now_act;
    public static int max_act;
    public static int act_recover_date;
    public static int savior_max_num;
    public static int item_max_num;
    public static int friend_max_num;
    public static string friend_id;
    // 表示中のデッキID
    public static int deck_id = 0;
    // 作業用のデッキID
    public static int deck_id_tmp = 0;
    public static int present_max_num = 500;
	public static int present_overflowdisped = 0;

	/*
	 *  インフォメーションのページをリセットするフラグ
	 */
	public static int ret_story = 0;

    /*
     *  シナリオ管理
     */
    public static List<int> scenario;

    /*
     *  savior data
     */
    public static List<Hashtable> savior_data = null;

    /*
     *  item data
     */
    public static List<Hashtable> item_data = null;

	/*
	 *  quest data
	 */
	public static Hashtable quest_data = null;
	public static int area_num = 0;
	public static int area_id = 0;
	public static int stage_num = 0;
	public static int stage_id = 0;
	public static int quest_num = 0;
	public static int wave_num = 1;
	public static int quest_id = 0;
	public static int before_rank = 0;

	/*
	 *  音楽ファイル
	 */
	public static string home_bgm = OHDefines.BGM_HOME;					//ホーム画面で再生するBGMファイル名
	public static string battle_bgm = "bgm03";							//地図画面で再生するBGMファイル名
	public static string battle_bgm_for_boss = "bgm04";				//バトル中に再生するボスバトルBGMファイル名

	public static bool isRetry = false;
    public static int prisoner_id = 0;

    /// <summary>
    /// Last server-supplied time, stored together with the whole second of
    /// Time.realtimeSinceStartup at which it was set; read through now_date.
    /// </summary>
    private static DateTime _now_date = new DateTime();

    private static int _now_date_set_time = 0;

    /// <summary>
    /// Server time that keeps running locally: the getter adds the whole seconds elapsed since the
    /// setter ran. Example: set at realtimeSinceStartup 100.7, stored as 100, and read at 160.2,
    /// read as 160, gives the stored time plus 60 seconds; truncating both readings to int can
    /// shift the result by up to one second.
    /// </summary>
    public static DateTime now_date
    {
        get
        {
            return _now_date.AddSeconds((int)Time.realtimeSinceStartup - _now_date_set_time);
        }
        set
        {
            _now_date = value;
            _now_date_set_time = (int)Time.realtimeSinceStartup;
        }
    }

    public static string quest_type_api;
    public static bool isTowerQuest = false;

    public static Hashtable finish_quest;
    public static int battlestory = 0;
    public static int user_savior_id = 0;

    public static int commode = 0;

    public static int[] tips = { 0, 1, 2, 5, 7, 34, 46 };

	/// <summary>
	/// Starts as an empty table rather than null, so it can be read before anything fills it.
	/// </summary>
	public static Hashtable memorialAreaData = new Hashtable();

	public static Hashtable helperSavior = new Hashtable();

	public static Hashtable eventData = null;

    /// <summary>
    /// 通信中フラグ
    /// </summary>
    public static bool isTransaction = false;

    /// <summary>
    /// ガチャスカウトインフォを初めて開いているか
    /// </summary>
    public static bool infoFirstOpenFlag = false;

    /// <summary>
    /// シナリオ7ダウンロード済フラグ
    /// </summary>
    public static bool dlSavior7Flag = false;

    /// <summary>
    /// ソート identification No
    /// </summary>
    public static int sort_no = 0;

    /// <summary>
    /// ソート フィルター
    /// </summary>
    public static int[] sort_filter = { 1, 1, 1, 1, 1 };

    /// <summary>
    /// ソート identification フラグ
    /// </summary>
    public static int sort_desc = 1;

    /// <summary>
    /// しもべソート 捕虜ID
    /// </summary>
    public static List<long> prisoner_savior_id = new List<long> ();

    /// <summary>
    /// 画面移動時、情報を再取得するか判断するフラグ
    /// </summary>
    public static bool[] reload = new bool[10];

    /// <summary>
    /// Used by IsActTowerQuest to turn the current time into Unix seconds; UnixTime below keeps its
    /// own copy of the same epoch.
    /// </summary>
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int ajaxcount = 0;
    /// <summary>
    /// Sent as connect_key in every Ajax request except create_id, which sends no user fields, and
    /// initialize, which sends the user token instead.
    /// </summary>
    public static string connectkey;

    /// <summary>
    /// Names of masters whose download returned status 400 in DlMasters; DownloadMaster will not
    /// flag any name listed here for update, and nothing here saves the array between runs.
    /// </summary>
    public static string[] yetmaster = new string[] { };
    public static List<Hashtable> favorite_savior_id = new List<Hashtable>();

    public static string[] testdata = new string[] { "movie/test.mp4" };

    /// <summary>
    /// Maps each server API name to its key string, and membership here decides routing: Ajax sends
    /// a listed name to API_BASE with this key, and GetSqlCommon treats a table with a listed name
    /// as a userdb table and decrypts its data column with the same key, so user tables share their
    /// names with the APIs that fill them.
    /// </summary>
    public static Dictionary<string, string> phpkey = new Dictionary<string, string> { 
        {"initialize", "API_KEY_PLACEHOLDER_0001"}, 
        {"create_id", "API_KEY_PLACEHOLDER_0002"}, 
        {"get_mstlist", "API_KEY_PLACEHOLDER_0003"}, 
        {"create_user", "API_KEY_PLACEHOLDER_0004"}, 
        {"get_user_all", "API_KEY_PLACEHOLDER_0005"}, 
        {"get_user", "API_KEY_PLACEHOLDER_0006"}, 
        {"get_info", "API_KEY_PLACEHOLDER_0007"}, 
        {"daily", "API_KEY_PLACEHOLDER_0008"}, 
        {"get_tutorial", "API_KEY_PLACEHOLDER_0009"}, 
        {"update_tutorial", "API_KEY_PLACEHOLDER_0010"}, 
        {"update_comment", "API_KEY_PLACEHOLDER_0011"}, 
        {"get_setting", "API_KEY_PLACEHOLDER_0012"}, 
        {"update_setting", "API_KEY_PLACEHOLDER_0013"}, 
        {"get_achievement_reward", "API_KEY_PLACEHOLDER_0014"}, 
        {"get_achievement", "API_KEY_PLACEHOLDER_0015"}, 
        {"get_daily_mission_reward", "API_KEY_PLACEHOLDER_0016"}, 
        {"get_daily_mission", "API_KEY_PLACEHOLDER_0017"}, 
        {"get_deck", "API_KEY_PLACEHOLDER_0018"}, 
        {"update_deck", "API_KEY_PLACEHOLDER_0019"}, 
        {"get_savior", "API_KEY_PLACEHOLDER_0020"}, 
        {"sell_savior", "API_KEY_PLACEHOLDER_0021"}, 
        {"mix_savior", "API_KEY_PLACEHOLDER_0022"}, 
        {"evolution_savior", "API_KEY_PLACEHOLDER_0023"}, 
        {"awake_savior", "API_KEY_PLACEHOLDER_0024"}, 
        {"favorite_savior", "API_KEY_PLACEHOLDER_0025"}, 
        {"get_savior_dictionary", "API_KEY_PLACEHOLDER_0026"}, 
        {"set_savior_dictionary", "API_KEY_PLACEHOLDER_0027"}, 
        {"set_greeting", "API_KEY_PLACEHOLDER_0028"}, 
        {"start_friendship", "API_KEY_PLACEHOLDER_0029"}, 
        {"do_friendship", "API_KEY_PLACEHOLDER_0030"}, 
        {"get_ministory_scenario", "API_KEY_PLACEHOLDER_0031"}, 
        {"get_accessory", "API_KEY_PLACEHOLDER_0032"}, 
        {"equip_accessory", "API_KEY_PLACEHOLDER_0033"}, 
        {"sell_accessory", "API_KEY_PLACEHOLDER_0034"}, 
        {"get_mix_material", "API_KEY_PLACEHOLDER_0035"}, 
        {"sell_mix_material", "API_KEY_PLACEHOLDER_0036"}, 
        {"get_evolution_material", "API_KEY_PLACEHOLDER_0037"}, 
        {"get_awake_material", "API_KEY_PLACEHOLDER_0038"}, 
        {"sell_awake_material", "API_KEY_PLACEHOLDER_0039"}, 
        {"get_summon_material", "API_KEY_PLACEHOLDER_0040"}, 
        {"get_galaxy", "API_KEY_PLACEHOLDER_0041"}, 
        {"get_area", "API_KEY_PLACEHOLDER_0042"}, 
        {"get_stage", "API_KEY_PLACEHOLDER_0043"}, 
        {"get_quest", "API_KEY_PLACEHOLDER_0044"}, 
        {"get_supporter", "API_KEY_PLACEHOLDER_0045"}, 
        {"start_quest", "API_KEY_PLACEHOLDER_0046"}, 
        {"finish_quest", "API_KEY_PLACEHOLDER_0047"}, 
        {"continue_quest", "API_KEY_PLACEHOLDER_0048"}, 
        {"start_arena", "API_KEY_PLACEHOLDER_0049"}, 
        {"get_arena_matching", "API_KEY_PLACEHOLDER_0050"}, 
        {"start_arena_battle", "API_KEY_PLACEHOLDER_0051"}, 
        {"finish_arena_battle", "API_KEY_PLACEHOLDER_0052"}, 
        {"get_item", "API_KEY_PLACEHOLDER_0053"}, 
        {"use_item", "API_KEY_PLACEHOLDER_0054"}, 
        {"equip_item", "API_KEY_PLACEHOLDER_0055"}, 
        {"sell_item", "API_KEY_PLACEHOLDER_0056"}, 
        {"buy_item", "API_KEY_PLACEHOLDER_0057"}, 
        {"do_summon", "API_KEY_PLACEHOLDER_0058"}, 
        {"do_scout", "API_KEY_PLACEHOLDER_0059"}, 
        {"get_friend", "API_KEY_PLACEHOLDER_0060"}, 
        {"request_friend", "API_KEY_PLACEHOLDER_0061"}, 
        {"response_friend", "API_KEY_PLACEHOLDER_0062"}, 
        {"delete_friend", "API_KEY_PLACEHOLDER_0063"}, 
        {"search_friend", "API_KEY_PLACEHOLDER_0064"}, 
        {"get_presentbox", "API_KEY_PLACEHOLDER_0065"}, 
        {"receive_presentbox", "API_KEY_PLACEHOLDER_0066"}, 
        {"count_presentbox", "API_KEY_PLACEHOLDER_0067"}, 
        {"recover_act", "API_KEY_PLACEHOLDER_0068"}, 
        {"expand_savior", "API_KEY_PLACEHOLDER_0069"}, 
        {"expand_item", "API_KEY_PLACEHOLDER_0070"}, 
        {"do_mine", "API_KEY_PLACEHOLDER_0071"}, 
        {"get_bgm", "API_KEY_PLACEHOLDER_0072"}, 
        {"update_bgm", "API_KEY_PLACEHOLDER_0073"}, 
        {"buy_bgm", "API_KEY_PLACEHOLDER_0074"}, 
        {"get_bgm_scene", "API_KEY_PLACEHOLDER_0075"}, 
        {"get_payment_item", "API_KEY_PLACEHOLDER_0076"}, 
        {"start_payment", "API_KEY_PLACEHOLDER_0077"}, 
        {"do_payment", "API_KEY_PLACEHOLDER_0078"}, 
        {"get_epic_scenario", "API_KEY_PLACEHOLDER_0079"}, 
        {"get_scenario", "API_KEY_PLACEHOLDER_0080"}, 
        {"update_scenario", "API_KEY_PLACEHOLDER_0081"}, 
        {"get_ministory_list", "API_KEY_PLACEHOLDER_0082"}, 
        {"get_mail", "API_KEY_PLACEHOLDER_0083"}, 
        {"update_mail_read", "API_KEY_PLACEHOLDER_0084"}, 
        {"receive_mail_item", "API_KEY_PLACEHOLDER_0085"}, 
        {"get_model_change", "API_KEY_PLACEHOLDER_0086"}, 
        {"do_model_change", "API_KEY_PLACEHOLDER_0087"}, 
        {"get_birthday", "API_KEY_PLACEHOLDER_0088"}, 
        {"set_birthday", "API_KEY_PLACEHOLDER_0089"}, 
        {"set_area_governance", "API_KEY_PLACEHOLDER_0090"}, 
        {"get_area_governance", "API_KEY_PLACEHOLDER_0091"}, 
        {"get_wear", "API_KEY_PLACEHOLDER_0092"}, 
        {"check_prisoner", "API_KEY_PLACEHOLDER_0093"}, 
        {"update_nickname", "API_KEY_PLACEHOLDER_0094"}, 
        {"release_prisoner", "API_KEY_PLACEHOLDER_0095"}, 
        {"get_top_banner", "API_KEY_PLACEHOLDER_0096"}, 
        {"debug", "API_KEY_PLACEHOLDER_0097"}, 
        {"get_friend_request", "API_KEY_PLACEHOLDER_0098"}, 
        {"get_friend_wait", "API_KEY_PLACEHOLDER_0099"}, 
        {"get_tower_supporter", "API_KEY_PLACEHOLDER_0100"}, 
        {"start_tower_quest", "API_KEY_PLACEHOLDER_0101"}, 
        {"finish_tower_quest", "API_KEY_PLACEHOLDER_0102"}, 
        {"get_tower_quest", "API_KEY_PLACEHOLDER_0103"}, 
        {"continue_tower_quest", "API_KEY_PLACEHOLDER_0104"}
    };

    /// <summary>
    /// Maps master names without the _mst suffix to the key for that master's download and for its
    /// masterdb table; Ajax routes a listed name to MST_BASE. The "mst" entry names no master:
    /// every requestEncrypt and responseDecrypt call in this class passes it as the IV, for user
    /// and master tables alike.
    /// </summary>
    public static Dictionary<string, string> mstkey = new Dictionary<string, string> { 
        {"savior", "MST_KEY_PLACEHOLDER_0001"}, 
        {"unit_text", "MST_KEY_PLACEHOLDER_0002"}, 
        {"dress", "MST_KEY_PLACEHOLDER_0003"}, 
        {"weapon", "MST_KEY_PLACEHOLDER_0004"}, 
        {"class_parameter", "MST_KEY_PLACEHOLDER_0005"}, 
        {"savior_ministory", "MST_KEY_PLACEHOLDER_0006"}, 
        {"finisher", "MST_KEY_PLACEHOLDER_0007"}, 
        {"passive_skill", "MST_KEY_PLACEHOLDER_0008"}, 
        {"active_skill", "MST_KEY_PLACEHOLDER_0009"}, 
        {"savior_grow", "MST_KEY_PLACEHOLDER_0010"}, 
        {"savior_awake", "MST_KEY_PLACEHOLDER_0011"}, 
        {"monster_skill", "MST_KEY_PLACEHOLDER_0012"}, 
        {"player_rank", "MST_KEY_PLACEHOLDER_0013"}, 
        {"summon", "MST_KEY_PLACEHOLDER_0014"}, 
        {"achievement", "MST_KEY_PLACEHOLDER_0015"}, 
        {"monster", "MST_KEY_PLACEHOLDER_0016"}, 
        {"ai", "MST_KEY_PLACEHOLDER_0017"}, 
        {"item", "MST_KEY_PLACEHOLDER_0018"}, 
        {"summon_material", "MST_KEY_PLACEHOLDER_0019"}, 
        {"galaxy", "MST_KEY_PLACEHOLDER_0020"}, 
        {"area", "MST_KEY_PLACEHOLDER_0021"}, 
        {"stage", "MST_KEY_PLACEHOLDER_0022"}, 
        {"quest", "MST_KEY_PLACEHOLDER_0023"}, 
        {"mission", "MST_KEY_PLACEHOLDER_0024"}, 
        {"scenario", "MST_KEY_PLACEHOLDER_0025"}, 
        {"accessory", "MST_KEY_PLACEHOLDER_0026"}, 
        {"awake_material", "MST_KEY_PLACEHOLDER_0027"}, 
        {"mix_material", "MST_KEY_PLACEHOLDER_0028"}, 
        {"bgm", "MST_KEY_PLACEHOLDER_0029"}, 
        {"bgm_shop", "MST_KEY_PLACEHOLDER_0030"}, 
        {"define", "MST_KEY_PLACEHOLDER_0031"}, 
        {"help", "MST_KEY_PLACEHOLDER_0032"}, 
        {"tips", "MST_KEY_PLACEHOLDER_0033"}, 
        {"monster_finisher", "MST_KEY_PLACEHOLDER_0034"}, 
        {"schedule", "MST_KEY_PLACEHOLDER_0035"}, 
        {"epic_scenario", "MST_KEY_PLACEHOLDER_0036"}, 
        {"daily_mission", "MST_KEY_PLACEHOLDER_0037"}, 
        {"unit_resource_body", "MST_KEY_PLACEHOLDER_0038"}, 
        {"unit_resource_hair", "MST_KEY_PLACEHOLDER_0039"}, 
        {"unit_resource_head", "MST_KEY_PLACEHOLDER_0040"}, 
        {"unit_resource_face", "MST_KEY_PLACEHOLDER_0041"}, 
        {"monster_resource", "MST_KEY_PLACEHOLDER_0042"}, 
        {"weapon_resource", "MST_KEY_PLACEHOLDER_0043"}, 
        {"bg_resource", "MST_KEY_PLACEHOLDER_0044"}, 
        {"common_motion", "MST_KEY_PLACEHOLDER_0045"}, 
        {"effect", "MST_KEY_PLACEHOLDER_0046"}, 
        {"preset_bgm", "MST_KEY_PLACEHOLDER_0047"}, 
        {"preset_se", "MST_KEY_PLACEHOLDER_0048"}, 
        {"savior_voice", "MST_KEY_PLACEHOLDER_0049"}, 
        {"unit_voice", "MST_KEY_PLACEHOLDER_0050"}, 
        {"wear", "MST_KEY_PLACEHOLDER_0051"}, 
        {"unit_wear", "MST_KEY_PLACEHOLDER_0052"}, 
        {"monster_passive_skill", "MST_KEY_PLACEHOLDER_0053"}, 
        {"item_shop", "MST_KEY_PLACEHOLDER_0054"}, 
        {"weapon_type", "MST_KEY_PLACEHOLDER_0055"}, 
        {"battle_message", "MST_KEY_PLACEHOLDER_0056"}, 
        {"unit_initial_type", "MST_KEY_PLACEHOLDER_0057"}, 
        {"tower_stage", "MST_KEY_PLACEHOLDER_0058"}, 
        {"tower_quest", "MST_KEY_PLACEHOLDER_0059"}, 
        {"mst", "MST_IV_PLACEHOLDER_0000000000000"}
    };

	/// <summary>
	/// Decoded once from JSON at class load; each master name maps to a one-element list holding a
	/// user API name.
	/// </summary>
	public static Hashtable mstref = Json.Decode (
			"{\r\n" +
			"\t\t\t\"savior_skill\"\t\t:[\t\"get_savior\"\t],\r\n" +
			"\t\t\t\"dress_skill\"\t\t\t:[\t\"get_savior\"\t],\r\n" +
			"\t\t\t\"savior\"\t\t\t\t:[\t\"get_savior\"\t],\r\n" +
			"\t\t\t\"galaxy\"\t\t\t\t:[\t\"get_deck\"\t],\r\n" +
			"\t\t\t\"item\"\t\t\t\t:[\t\"get_item\"\t],\r\n" +
			"\t\t\t\"accessory\"\t\t\t:[\t\"get_accessory\"\t],\r\n" +
			"\t\t\t\"mix_material\"\t\t:[\t\"get_mix_material\"\t],\r\n" +
			"\t\t\t\"evolution_material\"\t:[\t\"get_evolution_material\"\t],\r\n" +
			"\t\t\t\"summon_material\"\t\t:[\t\"get_summon_material\"\t]\r\n" +
			"\t\t}");
	
	/// <summary>
	/// Used by DlMasters when a downloaded master response has no top-level key equal to the table
	/// name: the records are then read from the key given here, so savior_grow_mst records come
	/// from under savior_level_grow_mst.
	/// </summary>
	public static Dictionary<string, string> rootkey = new Dictionary<string, string>{
			{"savior_grow_mst", "savior_level_grow_mst" },
			{"achievement_mst", "achievement_group_mst"},
            { "epic_scenario_mst", "epic_scenario_chapter_mst"},
            { "tower_stage_mst", "stage_mst"},
            { "tower_quest_mst", "quest_mst"}
        };

    /// <summary>
    /// Maps a table name to the names of fields beneath it; in the sample data above such fields
    /// (proc_data, learn_data, ai_data) hold JSON arrays of entries.
    /// </summary>
    public static Dictionary<string, string[]> listkey = new Dictionary<string, string[]>{
		{"savior_skill_mst", new string[]{ "persona_data", "learn_data"}},
		{"dress_skill_mst", new string[]{ "effect_data", "learn_data" }},
		{"weapon_skill_mst", new string[]{ "finisher_data","learn_data", "ability_data", "learn_data" }},
		{"finisher_mst", new string[]{ "proc_data" }},
		{"passive_skill_mst", new string[]{ "proc_data" }},
		{"active_skill_mst", new string[]{ "proc_data" }},
		{"savior_grow_mst", new string[]{ "level_data" }},
		{"savior_awake_mst", new string[]{ "item_data" }},
		{"monster_skill_mst", new string[]{ "proc_data" }},
		{"achievement_mst", new string[]{ "achievement_mst" }},
		{"monster_mst", new string[]{ "monster_skill_data" }},
		{"ai_mst", new string[]{ "ai_data" }},
		{"item_mst", new string[]{ "proc_data" }},
		{"quest_mst", new string[]{ "mission_data", "first_reward_data", "wave_scenario_data", "drop_data"}},
		{"accessory_mst", new string[]{ "proc_data" }},
		{"help_mst", new string[]{ "sub_help_data" }},
		{"monster_finisher_mst", new string[]{ "proc_data" }},
		{"schedule_mst", new string[]{ "schedule_data" }},
		{"epic_scenario_mst", new string[]{ "epic_scenario_mst"}},
		{"unit_wear_mst", new string[]{ "wear_data" }},
		{"monster_passive_skill_mst", new string[]{ "proc_data" }},
        {"tower_stage_mst", new string[]{ "first_reward_data"}},
        {"tower_quest_mst", new string[]{ "first_reward_data","wave_scenario_data"}}
	};

	/// <summary>
	/// Schema source for every local table: each entry is a flat list alternating column name and
	/// SQL type, so index i is a name, i + 1 its type, and every reader steps by 2. CreateDbTable
	/// turns it into columns between ref and data, DlMasters and InsertSingleSaviorStruct fill
	/// those columns in this order, and a table with an empty list gets only _id, ref and data.
	/// Names joined by "__" pair a list field with a member of its entries, as unit_data__unit_id
	/// does for the unit_data entries of get_savior_dictionary.
	/// </summary>
	public static Hashtable indexkey = Json.Decode (
			"{\r\n" +
			"\t\t\t\"savior_mst\":[\r\n" +
			"\t\t\t\t\"unit_id\"			,\"integer\",\r\n" +
			"\t\t\t\t\"savior_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"dictionary_no\"	,\"integer\",\r\n" +
			"\t\t\t\t\"sellable\"		,\"integer\",\r\n" +
			"\t\t\t\t\"mixable\"			,\"integer\",\r\n" +
			"\t\t\t\t\"catchable\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"unit_text_mst\":[\r\n" +
			"\t\t\t\t\"unit_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"savior_skill_mst\":[\r\n" +
			"\t\t\t\t\"savior_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"persona_data__idx\"	,\"integer\",\r\n" +
			"\t\t\t\t\"persona_data__persona\"	,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"dress_mst\":[\r\n" +
			"\t\t\t\t\"dress_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"dress_skill_mst\":[\r\n" +
			"\t\t\t\t\"dress_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"effect_data__idx\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"effect_data__effect\"		,\"integer\"\r\n" +
			"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"weapon_mst\":[\r\n" +
			"\t\t\t\t\"weapon_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"weapon_skill_mst\":[\r\n" +
			"\t\t\t\t\"weapon_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"ability_data__ability\"	,\"integer\",\r\n" +
			"\t\t\t\t\"ability_data__idx\"	,\"integer\",\r\n" +
			"\t\t\t\t\"finisher_data__finisher\"	,\"integer\",\r\n" +
			"\t\t\t\t\"finisher_data__idx\"	,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"class_parameter_mst\":[\r\n" +
			"\t\t\t\t\"class\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"savior_ministory_mst\":[\r\n" +
			"\t\t\t\t\"ministory_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"finisher_mst\":[\r\n" +
			"\t\t\t\t\"finisher_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"passive_skill_mst\":[\r\n" +
			"\t\t\t\t\"passive_skill_id\",\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"active_skill_mst\":[\r\n" +
			"\t\t\t\t\"active_skill_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"savior_grow_mst\":[\r\n" +
			"\t\t\t\t\"class\"			,\"integer\",\r\n" +
			"\t\t\t\t\"level_data__level\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"savior_awake_mst\":[\r\n" +
			"\t\t\t\t\"class\"			,\"integer\",\r\n" +
			"\t\t\t\t\"item_data__item_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"monster_skill_mst\":[\r\n" +
			"\t\t\t\t\"monster_skill_id\",\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"player_rank_mst\":[\r\n" +
			"\t\t\t\t\"rank\"			,\"integer\",\r\n" +
			"\t\t\t\t\"exp\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"summon_mst\":[\r\n" +
			"\t\t\t\t\"summon_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"summon_type\"		,\"integer\",\r\n" +
			"\t\t\t\t\"diamond\"			,\"integer\",\r\n" +
			"\t\t\t\t\"priority\"		,\"integer\",\r\n" +
			"\t\t\t\t\"start_date\"		,\"integer\",\r\n" +
			"\t\t\t\t\"end_date\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"achievement_mst\":[\r\n" +
			"\t\t\t\t\"achievement_group_id\",\"integer\",\r\n" +
			"\t\t\t\t\"achievement_mst__achievement_id\",\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"trophy_mst\":[\r\n" +
			"\t\t\t\t\"trophy_group_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"monster_mst\":[\r\n" +
			"\t\t\t\t\"monster_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"ai_mst\":[\r\n" +
			"\t\t\t\t\"ai_id\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"item_mst\":[\r\n" +
			"\t\t\t\t\"item_id\"			,\"integer\",\r\n" +
			"\t\t\t\t\"item_type\"		,\"integer\",\r\n" +
			"\t\t\t\t\"price\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"summon_material_mst\":[\r\n" +
			"\t\t\t\t\"summon_material_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"galaxy_mst\":[\r\n" +
			"\t\t\t\t\"galaxy_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"area_mst\":[\r\n" +
			"\t\t\t\t\"area_id\"			,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"galaxy_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"area_name\"		,\"text\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"idx\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"stage_mst\":[\r\n" +
			"\r\n" +
			"\t\t\t\t\"area_id\"			,\"integer\",\r\n" +
			"\t\t\t\t\"stage_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"before_scenario_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"after_scenario_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"stage_name\"				,\"text\",\r\n" +
			"\r\n" +
			"\r\n" +
			"\r\n" +
			"\t\t\t\t\"idx\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"quest_mst\":[\r\n" +
			"\r\n" +
			"\t\t\t\t\"stage_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"quest_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"quest_category\"	,\"integer\",\r\n" +
			"\t\t\t\t\"schedule_group_id\"	,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"before_scenario_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"after_scenario_id\"		,\"integer\",\r\n" +
			"\r\n" +
			"\r\n" +
			"\r\n" +
			"\t\t\t\t\"idx\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"mission_mst\":[\r\n" +
			"\t\t\t\t\"mission_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"scenario_mst\":[\r\n" +
			"\r\n" +
			"\t\t\t\t\"scenario_id\"		,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"accessory_mst\":[\r\n" +
			"\t\t\t\t\"accessory_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"awake_material_mst\":[\r\n" +
			"\t\t\t\t\"awake_material_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"mix_material_mst\":[\r\n" +
			"\t\t\t\t\"mix_material_id\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"bgm_mst\":[\r\n" +
			"\t\t\t\t\"bgm_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"bgm_shop_mst\":[\r\n" +
			"\t\t\t\t\"bgm_id\"					,\"bgm_id\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"define_mst\":[\r\n" +
			"\t\t\t\t\"id\"		,\"integer\"				\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"help_mst\":[\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"tips_mst\":[\r\n" +
			"\t\t\t\t\"tips_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"monster_finisher_mst\":[\r\n" +
			"\t\t\t\t\"monster_finisher_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"schedule_mst\":[\r\n" +
			"\t\t\t\t\"reference_mst\"			,\"integer\",\r\n" +
			"\t\t\t\t\"start_date\"				,\"integer\",\r\n" +
			"\t\t\t\t\"end_date\"				,\"integer\",\r\n" +
			"\t\t\t\t\"start_time\"				,\"integer\",\r\n" +
			"\t\t\t\t\"end_time\"				,\"integer\",\r\n" +
			"\t\t\t\t\"week\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"epic_scenario_mst\":[\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"daily_mission_mst\":[\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"unit_resource_body_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"unit_resource_hair_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"unit_resource_head_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"unit_resource_face_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"monster_resource_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"weapon_resource_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"bg_resource_mst\":[\r\n" +
			"\t\t\t\t\"resource_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"common_motion_mst\":[\r\n" +
			"\t\t\t\t\"motion_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"effect_mst\":[\r\n" +
			"\t\t\t\t\"effect_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"preset_bgm_mst\":[\r\n" +
			"\t\t\t\t\"bgm_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"preset_se_mst\":[\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"savior_voice_mst\":[\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"unit_voice_mst\":[\r\n" +
			"\t\t\t\t\"unit_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"weapon_type_mst\":[\r\n" +
			"\t\t\t\t\"weapon_type_id\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"battle_message_mst\":[\r\n" +
			"\t\t\t\t\"message_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"unit_initial_type_mst\":[\r\n" +
			"\t\t\t\t\"type_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"tower_stage_mst\":[\r\n" +
			"\t\t\t\t\"stage_id\"					,\"integer\"\r\n" +
			"\t\t\t\t,\r\n" +
			"\t\t\t\t\"start_date\"					,\"integer\",\r\n" +
			"\t\t\t\t\"end_date\"					,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"tower_quest_mst\":[\r\n" +
			"\t\t\t\t\"stage_id\"					,\"integer\",\r\n" +
			"\t\t\t\t\"quest_id\"					,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"idx\"						,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\r\n" +
 			"\t\t\t\"get_deck\":[\r\n" +
 			"\t\t\t\t\"deck_id\"					,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"user_savior_id\"			,\"integer\",\r\n" +
			"\r\n" +
 			"\t\t\t\t\"disp_order\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"get_savior\":[\r\n" +
			"\r\n" +
			"\t\t\t\t\"weapon_id\"				,\"integer\",\r\n" +
			"\t\t\t\t\"dress_id\"				,\"integer\",\r\n" +
			"\t\t\t\t\"hp\"						,\"integer\",\r\n" +
			"\t\t\t\t\"ap\"						,\"integer\",\r\n" +
			"\t\t\t\t\"atk\"						,\"integer\",\r\n" +
			"\t\t\t\t\"def\"						,\"integer\",\r\n" +
			"\t\t\t\t\"agl\"						,\"integer\",\r\n" +
			"\t\t\t\t\"vit\"						,\"integer\",\r\n" +
			"\t\t\t\t\"mnd\"						,\"integer\",\r\n" +
			"\t\t\t\t\"str\"						,\"integer\",\r\n" +
			"\t\t\t\t\"con\"						,\"integer\",\r\n" +
			"\t\t\t\t\"dex\"						,\"integer\",\r\n" +
			"\t\t\t\t\"int\"						,\"integer\",\r\n" +
			"\t\t\t\t\"level\"						,\"integer\",\r\n" +
			"\t\t\t\t\"class\"						,\"integer\",\r\n" +
			"\t\t\t\t\"awake\"						,\"integer\",\r\n" +
			"\t\t\t\t\"battle_type\"					,\"integer\",\r\n" +
			"\t\t\t\t\"favorite\"					,\"integer\",\r\n" +
			"\t\t\t\t\"prisoner\"					,\"integer\",\r\n" +
			"\t\t\t\t\"prison_release_time\"			,\"integer\",\r\n" +
			"\r\n" +
			"\t\t\t\t\"user_savior_id\"			,\"integer\",\r\n" +
			"\t\t\t\t\"savior_id\"				,\"integer\",\r\n" +
			"\t\t\t\t\"unit_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
 			"\t\t\t\"get_item\":[\r\n" +
 			"\t\t\t\t\"item_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_savior_dictionary\":[\r\n" +
 			"\t\t\t\t\"savior_id\"				,\"integer\",\r\n" +
			"\t\t\t\t\"select_unit_id\"			,\"integer\",\r\n" +
 			"\t\t\t\t\"unit_data__unit_id\"		,\"integer\",\r\n" +
			"\t\t\t\t\"unit_data__have\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_accessory\":[\r\n" +
 			"\t\t\t\t\"accessory_id\"			,\"integer\",\r\n" +
 			"\t\t\t\t\"user_accessory_id\"		,\"integer\",\r\n" +
 			"\t\t\t\t\"user_savior_id\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_mix_material\":[\r\n" +
 			"\t\t\t\t\"mix_material_id\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_evolution_material\":[\r\n" +
 			"\t\t\t\t\"evolution_material_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
 			"\t\t\t\"get_awake_material\":[\r\n" +
 			"\t\t\t\t\"awake_material_id\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
 			"\t\t\t\"get_summon_material\":[\r\n" +
 			"\t\t\t\t\"summon_material_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
 			"\t\t\t\"get_galaxy\":[\r\n" +
 			"\t\t\t\t\"galaxy_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_area\":[\r\n" +
 			"\t\t\t\t\"area_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_stage\":[\r\n" +
 			"\t\t\t\t\"stage_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_quest\":[\r\n" +
 			"\t\t\t\t\"quest_id\"				,\"integer\",\r\n" +
 			"\t\t\t\t\"mission_data__idx\"			,\"integer\",\r\n" +
 			"\t\t\t\t\"mission_data__clear\"			,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_friend\":[\r\n" +
 			"\t\t\t\t\"other_user_structure__user_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_friend_request\":[\r\n" +
 			"\t\t\t\t\"other_user_structure__user_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
 			"\t\t\t\"get_friend_wait\":[\r\n" +
 			"\t\t\t\t\"other_user_structure__user_id\"	,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
			"\t\t\t\"item_shop_mst\":[\r\n" +
			"\t\t\t\t\"article_id\"				,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"monster_passive_skill_mst\":[\r\n" +
			"\t\t\t\t\"monster_skill_id\"		,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"unit_wear_mst\":[\r\n" +
			"\t\t\t\t\"unit_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"wear_mst\":[\r\n" +
			"\t\t\t\t\"wear_id\"					,\"integer\"\r\n" +
			"\t\t\t],\r\n" +
			"\r\n" +
 			"\t\t\t\"get_presentbox\":[\r\n" +
 			"\t\t\t\t\"id\"						,\"integer\"\r\n" +
			"\r\n" +
			",\"expire\"						,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"get_scenario\":[\r\n" +
			"\t\t\t\t\"scenario_id\"				,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"get_bgm\":[\r\n" +
			"\t\t\t\t\"bgm_id\"				,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"get_bgm_scene\":[\r\n" +
			"\t\t\t\t\"scene\"				,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"get_top_banner\":[\r\n" +
			"\t\t\t\t\"start_date\"				,\"integer\",\r\n" +
			"\t\t\t\t\"end_date\"				,\"integer\",\r\n" +
			"\t\t\t\t\"priority\"				,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t],\r\n" +
			"\t\t\t\"get_tower_quest\":[\r\n" +
			"\t\t\t\t\"quest_id\"				,\"integer\"\r\n" +
			"\r\n" +
			"\t\t\t]\r\n" +
			"\t\t}"
		);

	/// <summary>
	/// Converts between DateTime and whole seconds since the Unix epoch.
	/// </summary>
	public static class UnixTime {
		private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		
		public static long Now() {
			// Current time in Unix seconds, taken from UtcNow so the device's zone does not
			// matter.
			return FromDateTime(DateTime.UtcNow);
		}
		
		/// <summary>
		/// Treats unixTime as seconds after the epoch in UTC and returns local time; 86400 gives
		/// exactly one day after the epoch, expressed in the device's zone.
		/// </summary>
		public static DateTime FromUnixTime(long unixTime) {
			return UNIX_EPOCH.AddSeconds (unixTime).ToLocalTime();
		}
		
		public static long FromDateTime(DateTime dateTime) {
			// ToUniversalTime treats a DateTime of Unspecified kind as local time; the cast drops
			// fractional seconds toward zero, so 1.9 seconds after the epoch gives 1.
			return (long)(dateTime.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
		}
	}
	
	//----------------------------------------------------
	// ユーティリティ
	//----------------
	public static Hashtable ajax_awake_savior(Hashtable data)
	{
        // Every ajax_ handler in this group returns null, some after logging; LocalConnect passes
        // that null back, and Ajax reads null as no local answer and sends the request to the
        // server instead.
        return null;
	}
	
	public static Hashtable ajax_continue_quest(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_create_id(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_create_user(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_daily(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_delete_friend(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_do_friendship(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_do_mine(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_do_model_change(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_do_payment(Hashtable data)
	{
        print ("unity ajax_do_payment");
        return null;
	}
	
	public static Hashtable ajax_do_summon(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_equip_accessory(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_equip_costume(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_equip_item(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_evolution_savior(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_expand_item(Hashtable data)
	{
        // Ajax swaps a null data table for an empty one before LocalConnect, so data.Count never
        // meets null on that path.
        Debug.Log ("ajax_expand_item->" + data.Count);
        return null;
	}
	
	public static Hashtable ajax_expand_savior(Hashtable data)
	{
        Debug.Log ("ajax_expand_savior->" + data.Count);
        return null;
	}
	
	public static Hashtable ajax_failure_payment(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_favorite_savior(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_finish_arena_battle(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_finish_quest(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_accessory(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_achievement(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_achievement_reward(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_area(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_arena_matching(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_awake_material(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_birthday(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_daily_mission(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_daily_mission_reward(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_deck(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_evolution_material(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_friend(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_galaxy(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_info(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_item(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_ministory(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_mix_material(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_model_change(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_mstlist(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_payment_item(Hashtable data)
	{
        return null;
	}
	
	/// <summary>
	/// Builds one member of a JSON object keyed by the id as a string: id 1 gets no leading comma
	/// and any other id gets one, so fragments for ids 1, 2, 3 appended in order form a valid
	/// member list. Example: id 2 with data "a":5} gives ,"2":{"id":"2","a":5}; data must supply
	/// the closing brace itself.
	/// </summary>
	static string makeData(int id, string data)
	{
        string idstr = "\"" + id + "\"";

        string ins = id != 1 ? "," : string.Empty;
        ins += idstr + ":{\"id\":" + idstr + "," + data;
        return ins;
	}

	public static Hashtable ajax_get_presentbox(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_quest(Hashtable data)
	{
        return null;
	}

	public static Hashtable ajax_get_savior(Hashtable data)
	{
        return null;
	}

	public static Hashtable ajax_get_savior_dictionary(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_setting(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_stage(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_summon_material(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_supporter(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_tutorial(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_user(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_get_user_all(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_initialize(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_mix_savior(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_receive_presentbox(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_recover_act(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_request_friend(Hashtable data)
	{
        return null;
	}

	public static Hashtable ajax_response_friend(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_search_friend(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_sell_accessory(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_sell_awake_material(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_sell_item(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_sell_mix_material(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_sell_savior(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_set_birthday(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_set_savior_dictionary(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_start_arena(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_start_arena_battle(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_start_friendship(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_start_payment(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_start_quest(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_update_bgm(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_update_comment(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_update_deck(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_update_setting(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_update_tutorial(Hashtable data)
	{
        return null;
	}
	
	public static Hashtable ajax_use_item(Hashtable data)
	{
        return null;
	}

	//----------------------------------------------------
	// ユーティリティ
	//----------------
	public static GameObject LoadPrefab(string pfname) {
		// Loads Resources/Prefabs/ plus pfname and instantiates it; a missing prefab returns null
		// without instantiating anything.
		GameObject res = null;
		GameObject obj = (GameObject)Resources.Load("Prefabs/" + pfname , typeof(GameObject));
		if (obj != null) {
			res = (GameObject)GameObject.Instantiate(obj);
			if (res != null) {
				// Drops the "(Clone)" suffix that Instantiate adds, so GameObject.Find by the
				// prefab name works; ShowConnecting relies on this to find the "Connecting" object
				// it created through this method.
				res.name = obj.name;
			}
		}
		return res;
	}

	/// <summary>
	/// The default -1 keeps gamestatus as it is; any other value is stored before the QuestManager
	/// scene is loaded, so that scene sees the new status on start.
	/// </summary>
	public static void GotoManager(int stt = -1) {
		if (stt != -1) {
			GameManager.gamestatus = stt;
		}
		Application.LoadLevel("QuestManager");
	}
	
	public static void GotoScene(string scene)
	{
		// Fades to black with 1 as the first argument and loads the scene inside the completion
		// delegate, so the load waits until ScreenFadeManager invokes it rather than happening at
		// once.
		ScreenFadeManager fade_manager = ScreenFadeManager.Instance;
		fade_manager.FadeIn(
			1,
			Color.black,
			delegate()
			{
				Application.LoadLevel(scene);
			}
		);
	}

    public static void ShowQuitDialog()
    {

    }

    public static List<object> Ajax2List(object trg)
    {
        // A Hashtable whose values are all Hashtables becomes a list of those values in the
        // table's enumeration order, which is not key order; any other input must already be a
        // List<object> or the cast throws InvalidCastException, and a null input throws on
        // GetType.
        if (trg.GetType().Name.Equals("Hashtable"))
        {
            List<object> new_trg = new List<object>();
            foreach (Hashtable ht in ((Hashtable)trg).Values)
            {
                new_trg.Add(ht);
            }
            return new_trg;
        }

        return (List<object>)trg;
    }

    public static void SetBack(System.Action method = null, string scene = null, int mode = 0, bool top = false)
    {
        print("savior SetBack:sceen=" + scene + ":mothod=" + (method == null ? null : method.Method.Name));

        // Passing neither scene nor method empties the whole stack and pushes nothing.
        if (scene == null && method == null) {
			backstack.Clear();
			return;
		}
        // With top set and a non-zero mode the stack is cleared before the push, leaving this
        // entry as the only one; top with mode 0 pushes without clearing.
        if (top && (mode != 0)) backstack.Clear();

        Hashtable bs = new Hashtable();
        bs ["scene"] = scene;
        bs ["method"] = method;
        bs["mode"] = mode;
        backstack.Add(bs);
    }

    public static System.Action CheckBack()
    {
        // Pops and returns the method of the top entry only when that entry carries a "notop" key,
        // which SetBack does not add; otherwise the stack is left untouched and null is returned.
        int bcnt = backstack.Count;
        System.Action ret = null;
        if (bcnt > 0 && backstack[bcnt-1].ContainsKey("notop"))
        {
            ret = (System.Action)backstack[bcnt - 1]["method"];
			backstack.RemoveAt (bcnt - 1);
		}

        return ret;
	}

    public static void SystemError()
    {
        // Builds the dialog with no parent and runs its Show coroutine on the dialog's own
        // component; the message asks the user to restart the device, with a single OK button and
        // no callback.
        ErrorDialog2 dialog = GameManager.ErrorDialog(null);
        dialog.StartCoroutine(dialog.Show("システムが不安定です。\n端末を再起動して下さい。", "OK", null, null, null));
    }

    /// <summary>
    /// Yields until the dialog's Show coroutine ends, so a caller can wait for the user's answer;
    /// callback, if given, goes to Show with the button labels and is called with an int from
    /// there.
    /// </summary>
    public static IEnumerator ErrorDialogCo(MonoBehaviour own, Transform parent, string message, string okButton, string cancelButton = null, string otherButton = null, System.Action<int> callback = null)
    {
        yield return own.StartCoroutine(ErrorDialog(parent).Show(message, okButton, cancelButton, otherButton, callback));
    }

    public static void ErrorDialog(MonoBehaviour own, Transform parent, string message, string okButton, string cancelButton = null, string otherButton = null, System.Action<int> callback = null)
    {
        // Starts the same dialog without waiting for it; own only hosts the coroutine.
        own.StartCoroutine(ErrorDialog(parent).Show(message, okButton, cancelButton, otherButton, callback));
    }

    /// <summary>
    /// Instantiates ErrorDialogPanel2 at the origin, activates it and returns its ErrorDialog2
    /// component. A missing prefab or failed Instantiate returns null after a log line; a missing
    /// component is logged and the null from GetComponent is returned, leaving the activated object
    /// in the scene.
    /// </summary>
    public static ErrorDialog2 ErrorDialog(Transform parent)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/ErrorDialogPanel2");
        if (prefab == null)
        {
            Debug.Log("GameManager.ErrorDialog:Resources.Load(Prefab/ErrorDialogPanel2) is Null");
            return null;
        }
        GameObject obj = (GameObject)GameObject.Instantiate(prefab, new Vector2(0f, 0f), Quaternion.identity);
        if (obj == null)
        {
            Debug.Log("GameManager.ErrorDialog:Instantiate(prefab) is Null");
            return null;
        }
        obj.SetActive(true);

        ErrorDialog2 dialog2 = obj.GetComponent<ErrorDialog2>();
        if (dialog2 == null)
        {
            Debug.Log("GameManager.ErrorDialog:GameObject.GetComponent<ErrorDialog2> is Null");
        }
        return dialog2;
     }

    /// <summary>
    /// Walks up the parents, prefixing each name, so a Button under Panel under Canvas yields
    /// "Canvas/Panel/Button"; a root object yields just its own name.
    /// </summary>
    public static string GetTransformPath(Transform tf)
    {
        string path = tf.name;

        while (tf.parent != null)
        {
            tf = tf.parent;
            path = tf.name + "/" + path;
        }

        return path;
    }

    /// <summary>
    /// Parses strings first; a non-string makes the (string) cast throw and the catch unboxes
    /// instead, so "12" and a boxed 12 both give 12. A non-numeric string or a boxed long reaches
    /// the unboxing cast in the catch and throws InvalidCastException from there.
    /// </summary>
    public static int GetInt(object obj)
    {
        int val;
        try
        {
            val = int.Parse((string)obj);

        }
        catch
        {
            val = (int)obj;
        }
        return val;
    }

	public static Sprite GetSprite(string name){

		// A dot at or after the last slash means a file name with an extension, read from disk
		// under datapath; anything else is a Resources path. With no slash fnp is -1 and the
		// search starts at 0, so "image/icon/item/a.png" is a file and "UI/Icons" is a Resources
		// path.
		int fnp = name.LastIndexOf('/');

        if (name.IndexOf('.', fnp <= 0 ? 0 : fnp) >= 0)
        {
            // LoadImage resizes this 0x0 texture to the decoded image; the sprite spans the whole
            // texture with its pivot at the bottom-left corner (Vector2.zero) and 1 pixel per
            // unit. A missing or unreadable file is caught and yields null.
            Texture2D img = new Texture2D(0, 0);
            try
            {
                byte[] binary = File.ReadAllBytes(datapath + name);
                if (!img.LoadImage(binary))
                    return null;
                return Sprite.Create(img, new Rect(0, 0, img.width, img.height), Vector2.zero, 1);
            }
            catch
            {
                return null;
            }
        }
        print("savior GetSprite(" + name + ")");
        // LoadAll is used so a sliced sheet still resolves; only the first sprite it returns is
        // used, and an empty result gives null.
        Sprite[] sprite = Resources.LoadAll<Sprite>(name);
        if (sprite.Length == 0)
        {
            print("savior GetSprite:Not found spirite:" + name);
            return null;
        }
        return sprite[0];
	}

	//----------------------------------------------------
	// しもべ
	//----------------

	public static Hashtable SaviorRevisionStatus(Hashtable saviorData, bool isUpdate = true, bool isEquipment = true){
		/*
		 *  save表示でのステータス計算
		 *  saviorData = しもべ情報
		 *  isEquipment = 装備品補正計算するか
		 */
		if (saviorData == null)
		{
			return null;
		}
		
		// Works on the caller's table: with isUpdate and a user_savior_id, atk and def are first
		// refreshed from the stored get_savior row, then the weapon's atk_addition and the dress's
		// def_addition are added and written back into saviorData itself. Only that refresh resets
		// atk and def before the additions; without it they are added to whatever values the table
		// already holds.
		if(saviorData ["user_savior_id"] != null){
			if(isUpdate){
				Hashtable savior = GameManager.GetSqlOne("get_savior", "user_savior_id = " + saviorData ["user_savior_id"]);
				if(savior != null){
					saviorData ["atk"] = savior ["atk"];
					saviorData ["def"] = savior ["def"];
				}			
			}
		}

		Hashtable weaponmst = GameManager.GetSqlOne("weapon_mst", "weapon_id = " + saviorData["weapon_id"]);
		// Example: atk 100 with atk_addition 20 becomes 120; Convert.ToInt32 accepts the stored
		// values whether they arrive as int, long or numeric string.
		saviorData["atk"] = Convert.ToInt32(saviorData["atk"]) + Convert.ToInt32(weaponmst["atk_addition"]);
		
		Hashtable dressmst = GameManager.GetSqlOne("dress_mst", "dress_id = " + saviorData["dress_id"]);
		saviorData["def"] = Convert.ToInt32(saviorData["def"]) + Convert.ToInt32(dressmst["def_addition"]);
		
		// Accessory bonuses go into a shallow clone, so the caller's table keeps base plus weapon
		// and dress values while the returned table also carries the accessories.
		Hashtable saviorData2 = (Hashtable)saviorData.Clone();
		if(isEquipment){	//装備品補正
		
			//　装備品取得
			List<Hashtable> equip_data = GameManager.GetSql("get_accessory", "user_savior_id = " + saviorData["user_savior_id"].ToString());

            // GetSql returns an empty list rather than null when nothing matches, so with no
            // accessories the loop is skipped and only the flooring below runs.
            if (equip_data != null)
            {
                // With exactly two accessories, if the first one's first proc entry has proc_type
                // 101 or 102, the pair is reversed so the other accessory is applied first; order
                // matters because EquipmentRevisionStatus receives saviorData2 already raised by
                // earlier accessories.
                if (equip_data.Count == 2)
                {
                    Hashtable accessory_mst = (Hashtable)equip_data[0]["accessory_mst"];
                    List<object> proc_data = (List<object>)accessory_mst["proc_data"];
                    if ((int)((Hashtable)proc_data[0])["proc_type"] == 101 || (int)((Hashtable)proc_data[0])["proc_type"] == 102)
                    {
                        equip_data.Reverse();
                    }
                }
                foreach (Hashtable data in equip_data)
                {
                    Hashtable equipment = SaviorFunction.EquipmentRevisionStatus(data, saviorData2);
                    // Sums run in float so fractional bonuses accumulate before any rounding; note
                    // the key pairing, with ap taking spUp and agl taking spdUp.
                    saviorData2["atk"] = Convert.ToSingle(saviorData2["atk"]) + Convert.ToSingle(equipment["atkUp"]);
                    saviorData2["def"] = Convert.ToSingle(saviorData2["def"]) + Convert.ToSingle(equipment["defUp"]);
                    saviorData2["hp"] = Convert.ToSingle(saviorData2["hp"]) + Convert.ToSingle(equipment["hpUp"]);
                    saviorData2["ap"] = Convert.ToSingle(saviorData2["ap"]) + Convert.ToSingle(equipment["spUp"]);
                    saviorData2["agl"] = Convert.ToSingle(saviorData2["agl"]) + Convert.ToSingle(equipment["spdUp"]);
                    saviorData2["vit"] = Convert.ToSingle(saviorData2["vit"]) + Convert.ToSingle(equipment["vitUp"]);
                    saviorData2["mnd"] = Convert.ToSingle(saviorData2["mnd"]) + Convert.ToSingle(equipment["mndUp"]);
                    saviorData2["str"] = Convert.ToSingle(saviorData2["str"]) + Convert.ToSingle(equipment["strUp"]);
                    saviorData2["con"] = Convert.ToSingle(saviorData2["con"]) + Convert.ToSingle(equipment["conUp"]);
                    saviorData2["dex"] = Convert.ToSingle(saviorData2["dex"]) + Convert.ToSingle(equipment["dexUp"]);
                    saviorData2["int"] = Convert.ToSingle(saviorData2["int"]) + Convert.ToSingle(equipment["intUp"]);
                }
                // Each total is floored once after all accessories, e.g. atk 120 + 7.5 + 3.6 =
                // 131.1 becomes 131; when isEquipment is false none of this runs and the clone
                // keeps its stored types.
                saviorData2["atk"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["atk"])));
                saviorData2["def"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["def"])));
                saviorData2["hp"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["hp"])));
                saviorData2["ap"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["ap"])));
                saviorData2["agl"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["agl"])));
                saviorData2["vit"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["vit"])));
                saviorData2["mnd"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["mnd"])));
                saviorData2["str"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["str"])));
                saviorData2["con"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["con"])));
                saviorData2["dex"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["dex"])));
                saviorData2["int"] = Convert.ToInt32(Math.Floor(Convert.ToSingle(saviorData2["int"])));
            }
        }

        return saviorData2;
    }

    /// <summary>
    /// Maps response keys to reload slots: savior_data 1, item_data 2, mix_material_data 3,
    /// awake_material_data 4, summon_material_data 5, accessory_data 6, bgm_data 9; slots 0, 7 and
    /// 8 are never raised here. Flags only accumulate until Reload consumes them.
    /// </summary>
    public static void SetReload(Hashtable ht)
    {
        if (ht.ContainsKey("savior_data"))
        {
            reload[1] = true;
        }
        if (ht.ContainsKey("item_data"))
        {
            reload[2] = true;
        }
        if (ht.ContainsKey("mix_material_data"))
        {
            reload[3] = true;
        }
        if (ht.ContainsKey("awake_material_data"))
        {
            reload[4] = true;
        }
        if (ht.ContainsKey("summon_material_data"))
        {
            reload[5] = true;
        }
        if (ht.ContainsKey("accessory_data"))
        {
            reload[6] = true;
        }
        if (ht.ContainsKey("bgm_data") )
        {
            reload[9] = true;
        }
    }

    public static IEnumerator Reload(MonoBehaviour mb)
    {
        // Turns each raised flag into the APIs that refresh it, clearing the flag as it goes, then
        // runs one ReloadApi for all of them together. Example: slots 1 and 6 raised give
        // get_savior, get_savior_dictionary and get_accessory in that order; with nothing raised
        // no request is made.
        List<string> ls = new List<string>();
        if (reload[1])
        {
            ls.Add("get_savior");
            ls.Add("get_savior_dictionary");
            reload[1] = false;
        }
        if (reload[2])
        {
            ls.Add("get_item");
            reload[2] = false;
        }
        if (reload[3])
        {
            ls.Add("get_mix_material");
            reload[3] = false;
        }
        if (reload[4])
        {
            ls.Add("get_awake_material");
            reload[4] = false;
        }
        if (reload[5])
        {
            ls.Add("get_summon_material");
            reload[5] = false;
        }
        if (reload[6])
        {
            ls.Add("get_accessory");
            reload[6] = false;
        }
        if (reload[9])
        {
            ls.Add("get_bgm");
            reload[9] = false;
        }
        if (ls.Count > 0)
        {
            yield return mb.StartCoroutine(ReloadApi(ls, null)); 
        }
    }

    public static List<object> HashToListObject(Hashtable ht)
    {
        // Copies the values in Hashtable enumeration order, which does not follow key or insertion
        // order; the keys are dropped.
        List<object> ls = new List<object>();

        IDictionaryEnumerator enu = ht.GetEnumerator();
        while (enu.MoveNext())
        {
            ls.Add(enu.Value);
        }
        return ls;
     }

    public static List<Hashtable> HashToListHash(Hashtable ht)
    {
        // Same walk as HashToListObject but casts each value, so any non-Hashtable value throws
        // InvalidCastException.
        List<Hashtable> ls = new List<Hashtable>();

        IDictionaryEnumerator enu = ht.GetEnumerator();
        while (enu.MoveNext())
        {
            ls.Add((Hashtable)enu.Value);
        }
        return ls;
    }

    public static bool IsActTowerQuest()
    {
        // Converts now to Unix seconds and asks for a tower_stage_mst row whose start_date and
        // end_date enclose it, inclusive at both ends; when masterdb is not open the lookup finds
        // nothing and the answer is false.
        DateTime dt = DateTime.Now;
        long unixCurrent = (long)(dt.ToUniversalTime() - UnixEpoch).TotalSeconds;

        Hashtable tower_stage = GameManager.GetSqlOne("tower_stage_mst", "start_date <= " + unixCurrent + " and end_date >= " + unixCurrent);

        if (tower_stage == null)
        {
            return false;
        }
        return true;
    }

    public static IEnumerator CheckMasterVer(MonoBehaviour mb)
    {
        // Skipped while a restart is already pending or while gamestatus is below
        // GAMESTT_TUTORIAL_END.
        if (GameManager.needreboot || GameManager.gamestatus < GAMESTT_TUTORIAL_END )
        {
            yield break;
        }
        Connecting con = GameManager.GetConnecting();
        // lockcount keeps ShowConnecting(false) from destroying the overlay during the retry loop;
        // it is lowered only on the success path, just before the ShowConnecting(false) that
        // balances GetConnecting.
        con.lockcount++;
        // Repeats get_setting until a response has success true and carries mstlist_version,
        // awaiting a retry dialog after each failure; success is the only way out of this loop.
        do
        {
            Hashtable res = null;

            // res stays null if the lambda is not called with a table, which counts as a failure
            // below.
            yield return mb.StartCoroutine(con.Ajax("get_setting", null, r => { res = r; }));
            if (res != null && res.ContainsKey("success") && res.ContainsKey("mstlist_version") && (bool)res["success"])
            {
                // Connecting.CheckMaster decides from the response whether a restart is needed; a
                // true result makes every later CheckMasterVer return at once.
                GameManager.needreboot = con.CheckMaster(res);
                con.lockcount--;
                GameManager.ShowConnecting(false);
                yield break;
            }
            // The retry dialog is awaited, so the next attempt starts only after the user presses
            // its button.
            yield return mb.StartCoroutine(GameManager.ErrorDialogCo(mb, null, "通信エラーが発生しました。\n電波の良い場所で再度お試しください。", "リトライ"));
        } while (true);
    }

    public static IEnumerator InsertSingleSaviorStruct(MonoBehaviour mb, Hashtable htbl)
    {
        Connecting con = new Connecting();
        // ExpandSavior yields the savior record whose fields feed both the index columns and the
        // encrypted data column below.
        Hashtable savior_struct = con.ExpandSavior(htbl);

        // The dictionary entry is marked owned (ishave 1) before the get_savior row itself is
        // written.
        yield return mb.StartCoroutine(InsertSingleSaviorDictionary(mb, htbl, 1));
        string ins = "INSERT INTO get_savior ( ";
        string val = "VALUES ( ";
        string sel = "SELECT data FROM get_savior WHERE ";
        // indexkey entries decode to List<object>; the cast depends on that shape of the JSON
        // above.
        object[] keys = ((List<object>)indexkey["get_savior"]).ToArray();
        int i;
        // Walks the get_savior name/type pairs in schema order and stops at the first name missing
        // from the record; every column up to there goes into the INSERT and into a matching
        // SELECT condition, and i keeps the stop position for ExpandUser below.
        for ( i = 0; i < keys.Length; i += 2 ){
			string key = (string)keys[i];
			if( !(savior_struct.ContainsKey(key)) ){
				break;
			}
			ins += key + ", ";
			// Text columns are quoted with inner quotes doubled, SQLite's escape for a quote;
			// get_savior's columns are all integer, so their values go in as written.
			string value = (((string)keys[i + 1]).Equals("text")) ? string.Format("\"{0}\"",savior_struct[key].ToString().Replace("\"", "\"\"")) : savior_struct[key].ToString();
			val += string.Format("{0}, ", value);
			sel += string.Format("{0} = {1} and ",key,value);
        }
        // Copies of the column and value lists taken before _id, ref and data are appended; they
        // are handed to ExpandUser.
        string cins = ins;
        string cval = val;
        // MAX(_id) is read in its own short transaction before the insert transaction starts.
        userdb.transactionStart();
		string script = "SELECT MAX(_id) AS MAXID FROM get_savior";
		DataTable tbl = userdb.ExecuteQueryEx(script);
		userdb.transactionCommit();
        // The next row id is one past the current maximum; e.g. MAX(_id) 41 gives 42, which is
        // also passed to ExpandUser as refer.
        int dbindex = (int)tbl.Rows[0]["MAXID"] + 1;
        int refer = dbindex;
        // ref 0 marks the main row; the data column holds the record's JSON encrypted with the
        // get_savior key and the mst IV, the same pair GetSql uses to read it back.
        val += dbindex + ", 0, ";
        val += "\"" + requestEncrypt(Json.Encode(savior_struct), phpkey["get_savior"], mstkey["mst"]) + "\" )";
        ins += "_id, ref, data ) " + val;
        // Cuts the trailing " and " (five characters), e.g. "... unit_id = 7 and " becomes "...
        // unit_id = 7".
        sel = sel.Substring(0,sel.Length - 5);
        userdb.transactionStart();
		userdb.ExecuteNonQueryEx(ins);
        DataTable dt = userdb.ExecuteQueryEx(sel);
        userdb.transactionCommit();

        // When the walk stopped early, the remaining index columns go to Connecting.ExpandUser
        // with the saved position, the partial INSERT pieces and the new row id.
        if( i < keys.Length ){
            con.ExpandUser(keys, ref i, savior_struct, cins, cval, refer, null, "get_savior");
        }
        yield return null;
	}

    public static IEnumerator UpdateSingleSaviorStruct(MonoBehaviour mb, Hashtable htbl)
    {
        // Replaces a stored savior: if a get_savior row has this user_savior_id it is deleted and
        // inserted again from htbl, which also marks the dictionary entry owned; otherwise only
        // the dictionary is touched, with ishave 0, and no get_savior row is created.
        string del_usi = htbl["user_savior_id"].ToString();
		string script = string.Format("DELETE FROM get_savior WHERE user_savior_id = \"{0}\";",del_usi);
        List<Hashtable> have = GameManager.GetSql("get_savior", "user_savior_id = " + del_usi);
        if (have.Count > 0)
        {
            userdb.transactionStart();
            userdb.ExecuteNonQueryEx(script);
            userdb.transactionCommit();

            yield return mb.StartCoroutine(InsertSingleSaviorStruct(mb, htbl));
        }
        else
        {
            yield return mb.StartCoroutine(InsertSingleSaviorDictionary(mb, htbl, 0));
        }
        yield return null;
	}

	public static IEnumerator InsertSingleSaviorDictionary(MonoBehaviour mb, Hashtable htbl, int ishave)
    {
        // Both ids must be boxed ints in htbl; the direct casts throw otherwise.
        int savior_id = (int)htbl["savior_id"];
        int unit_id = (int)htbl["unit_id"];

        List<Hashtable> have = GameManager.GetSql("get_savior_dictionary", "savior_id = " + savior_id);
        // Three cases: rows exist, ishave > 0 and the unit is already listed, so only that unit's
        // have column is set; rows exist and ishave > 0 but the unit is new, so the entry is
        // rebuilt keeping select_unit_id; otherwise, including any call with ishave 0, the entry
        // is built as new with select_unit_id 0.
        if (have.Count > 0 && ishave > 0)
        {
            Hashtable und = have[0];
            List<object> units = (List<object>)und["unit_data"];

            // Compares by ToString so an id stored as long still matches the int unit_id.
            if (units.Where(un => ((Hashtable)un)["unit_id"].ToString() == unit_id.ToString()).Any())
            {
                StringBuilder sb = new StringBuilder();
                userdb.transactionStart();
                sb.AppendLine("  UPDATE get_savior_dictionary");
                sb.AppendLine("     SET unit_data__have = 1");
                // The unit_data__unit_id condition limits the update to rows for this unit of this
                // savior.
                sb.AppendFormat(" WHERE savior_id = {0} AND unit_data__unit_id = {1}", savior_id, unit_id);
                userdb.ExecuteNonQueryEx(sb.ToString());
                userdb.transactionCommit();
            }
            else
			{
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("  SELECT _id, select_unit_id");
				sb.AppendLine("    FROM get_savior_dictionary");
                // AppendFormat adds no line break, but the leading spaces of the next line keep
                // "AND" apart from the id; ref = 0 picks the main row, whose select_unit_id is
                // carried into the rebuilt entry.
                sb.AppendFormat(" WHERE savior_id = {0}",savior_id);
				sb.AppendLine("     AND ref = 0 ");
                userdb.transactionStart();
                DataTable tbl = userdb.ExecuteQueryEx(sb.ToString());
                userdb.transactionCommit();
				// Reads the first returned row; this branch is reached only when GetSql has
				// already found dictionary rows for the savior.
				int sel_unit_id = (int)tbl.Rows[0]["select_unit_id"];
                yield return mb.StartCoroutine(InsertDictionary(savior_id, unit_id, sel_unit_id, false, ishave));
            }
        }
        else
        {
            yield return mb.StartCoroutine(InsertDictionary(savior_id, unit_id, 0, true, ishave));
        }
        yield return null;
    }

    private static IEnumerator InsertDictionary(int savior_id, int unit_id, int select_unit_id, bool new_savior, int ishave)
    {
        // Rebuilds the savior's unit_data list from the stored rows that carry a top-level
        // unit_id, then appends the new unit with ishave, and stores the whole entry afresh.
        List<Hashtable> have = GameManager.GetSql("get_savior_dictionary", "savior_id = " + savior_id);

		List<object> hl = new List<object> ();
		Hashtable unt = new Hashtable ();
		foreach (Hashtable t in have) {
			if (t.ContainsKey ("unit_id")) {
				unt ["have"] = (int)t ["have"];
				unt ["unit_id"] = (int)t ["unit_id"];
				// unt is reused for every entry, so each one is cloned; without Clone every list
				// item would be the same table holding the last values written.
				hl.Add (unt.Clone ());
			}
		}
		unt ["have"] = ishave;
		unt ["unit_id"] = unit_id;
		hl.Add (unt.Clone ());

		Hashtable req = new Hashtable();
		req ["unit_data"] = hl;
		req ["savior_id"] = savior_id;
		req ["select_unit_id"] = select_unit_id;

		// Raised while the delete and insert below run and lowered after the commit.
		isTransaction = true;
		userdb.transactionStart();

        string script;
        // An existing entry is deleted first so InsertUserData writes the rebuilt one in its
        // place; a new savior has nothing to delete.
        if (!new_savior)
        {
            script = string.Format("DELETE FROM get_savior_dictionary WHERE savior_id = \"{0}\";", savior_id);
            userdb.ExecuteNonQueryEx(script);
        }

        script = "SELECT MAX(_id) AS MAXID FROM get_savior_dictionary";
		DataTable tbl = userdb.ExecuteQueryEx(script);
		// The current maximum _id is handed to Connecting through dbindex, and InsertUserData
		// writes the entry from there.
		int index = (int)tbl.Rows[0]["MAXID"];
        Connecting con = new Connecting();
        con.dbindex = index;
        con.InsertUserData("get_savior_dictionary",req);
        userdb.transactionCommit();
        isTransaction = false;

        yield return null;
    }

	/// <summary>
	/// Fetches get_user and copies its fields into the static user status. On failure act gets
	/// (response, false) when geterr is set and (null, false) otherwise, so a caller sees the error
	/// table only on request; on success act gets (response, true). Both paths end with
	/// ShowConnecting(false), balancing GetConnecting.
	/// </summary>
	public static IEnumerator ReloadUserStatus(Action<Hashtable,bool> act,bool geterr = false){
        Connecting con = GetConnecting();
        Hashtable ht = null;
        // The Connecting component hosts the request coroutine itself, so no caller MonoBehaviour
        // is needed.
        yield return con.StartCoroutine(con.Ajax("get_user", null, r => { ht = r; })); 
        if (ht == null || !ht.ContainsKey("success") || !(bool)ht["success"])
        {
            if (act != null)
            {
                if (geterr)
                {
                    act(ht, false);
                }
                else
                {
                    act(null, false);
                }
            }
            GameManager.ShowConnecting(false);
            yield break;
        }
        contact_id = (string)ht["contact_id"];
        nickname = (string)ht["nickname"];
        rank = (int)ht["rank"];
        exp = (int)ht["exp"];
        gold = (int)ht["gold"];
        diamond = (int)ht["diamond"];
        now_act = (int)ht["now_act"];
        max_act = (int)ht["max_act"];
        act_recover_date = (int)ht["act_recover_date"];
        savior_max_num = (int)ht["savior_max_num"];
        item_max_num = (int)ht["item_max_num"];
        friend_max_num = (int)ht["friend_max_num"];
        friend_id = (string)ht["friend_id"];
        deck_id = (int)ht["deck_id"];
        if (act != null)
        {
            act(ht, true);
        }
        GameManager.ShowConnecting(false);
     }
	
	/// <summary>
	/// Refreshes the given user APIs through UserDataLoader.ExecutionAPIs, with a new DownloadDatas
	/// component attached to the Connecting object and linked to it, plus an optional progress bar.
	/// </summary>
	public static IEnumerator ReloadApi(List<string> apis,Dictionary<string,Hashtable> prms) {
        Connecting con = GameManager.GetConnecting();
        con.SkipIconAnimation();

        DownloadDatas dd = con.gameObject.AddComponent<DownloadDatas>();
        dd.ObjConnecting = con.gameObject;

        dd.SetConnecting(con);

        LoadingLevelTips2 progress = null;

        // プログレス表示
        for (int i = 0; i < 10; i++)
        {
            // Waits up to ten frames for a ProgressBar object; its LoadingLevelTips2 may sit on it
            // or on its parent, and if no bar appears progress stays null and the load runs
            // without one.
            yield return null;
            GameObject go = GameObject.Find("ProgressBar");
            if (go != null) {
                progress = go.GetComponent<LoadingLevelTips2>();
                if (progress == null) {
                    progress = go.transform.parent.GetComponent<LoadingLevelTips2>();
                }
                break;
            }	
        }

        yield return con.StartCoroutine(UserDataLoader.ExecutionAPIs(progress, con, dd, apis, prms));
        // Balances the ShowConnecting(true) inside GetConnecting.
        GameManager.ShowConnecting(false);
    }

    public static void LoadConnecting()
    {
		// Adds the Connecting scene on top of the current one without unloading anything.
		Application.LoadLevelAdditive("Connecting");
	}

    public static Connecting GetConnecting()
    {
        // Goes through ShowConnecting(true), so each call raises showcount and must be matched by
        // one ShowConnecting(false) to let the overlay go away.
        GameObject obj = GameManager.ShowConnecting(true);
        if (obj != null)
        {
            Connecting connecting = obj.GetComponent<Connecting>();
            return connecting;
        }
        return null;
    }

    /// <summary>
    /// Whether the overlay's panel is shown; taken from vis only when the overlay object is created
    /// and reset to true when it is destroyed, so vis on later calls has no effect while the
    /// overlay exists.
    /// </summary>
    private static bool vismode = true;

    public static readonly bool bEncode = true;

    /// <summary>
    /// Reference-counts the connecting overlay. Each show finds or creates the object named
    /// Connecting and raises showcount; each hide lowers it, and the object is destroyed only once
    /// showcount and lockcount are both at or below zero. Example: two shows and one hide leave
    /// showcount 1, and the overlay stays.
    /// </summary>
    public static GameObject ShowConnecting(bool show, bool vis = true) {
		GameObject obj = null;
		if (show) {
			obj = GameObject.Find("Connecting");
			print("connecting="+obj);
			if (obj == null) {
				// LoadPrefab names the instance "Connecting", so later Find calls reach this same
				// object.
				obj = GameManager.LoadPrefab("Connecting");
				obj.SetActive(true);
                vismode = vis;
            }
            Connecting connecting = obj.GetComponent<Connecting>();
			connecting.showcount ++;
             if (vismode)
            {
                GameObject panel = GameObject.Find("ConnectingPanel");
                if (panel != null)
                {
                    panel.SetActive(true);
                }
             }
        } else {
			obj  = GameObject.Find("Connecting");
			print ("unity ShowConnect("+show+"):panel="+obj);
			if(obj == null) {
				print ("unity ShowConnect("+show+"):panel=null");
				// A hide with no overlay present changes nothing and returns null.
				return null;
			}
			Connecting connecting = obj.GetComponent<Connecting>();
			connecting.showcount--;
			print ("unity ShowConnect("+show+"):ajaxcount="+ajaxcount);
			if(connecting.showcount <= 0 && connecting.lockcount <= 0) {
				// Renamed before Destroy, which takes effect only at the end of the frame, so a
				// GameObject.Find("Connecting") later in the same frame misses the dying object
				// and a new overlay is created instead.
				obj.name = "Connecting__";
				obj.SetActive(false);
				Destroy (obj);
				// The connection ordering counters are reset only in these two tutorial states.
				if (GameManager.tutorialState == (int)TutorialState.PartyStart ||
				    GameManager.tutorialState == (int)TutorialState.Default ) {
					connectorder = 0;
					connectable = 0;
				}
                vismode = true;
            }
		}
		return obj;
	}

    /// <summary>
    /// Offline answer table: the named handlers and the many direct cases all yield null, which
    /// Ajax reads as not handled here. Only a name with no case reaches default, which builds a 400
    /// error table with code 1000 that Ajax gives the caller without contacting the server, so a
    /// new API name needs a case here before Ajax will send it. Example: "get_user" yields null and
    /// goes to the network; "get_users" yields the error table.
    /// </summary>
    public static Hashtable LocalConnect(string api, Hashtable data)
    {
        print("LocalConnect:" + api + ", " + data.Count);
        Hashtable res;

        switch (api)
        {
            case "initialize":
                res = GameManager.ajax_initialize(data);
                break;
            case "create_id":
                res = GameManager.ajax_create_id(data);
                break;
            case "get_mstlist":
                res = GameManager.ajax_get_mstlist(data);
                break;
            case "create_user":
                res = GameManager.ajax_create_user(data);
                break;
            case "get_user":
                res = GameManager.ajax_get_user(data);
                break;
            case "get_user_all":
                res = GameManager.ajax_get_user_all(data);
                break;
            case "get_info":
                res = GameManager.ajax_get_info(data);
                break;
            case "daily":
                res = GameManager.ajax_daily(data);
                break;
            case "get_tutorial":
                res = GameManager.ajax_get_tutorial(data);
                break;
            case "update_tutorial":
                res = GameManager.ajax_update_tutorial(data);
                break;
            case "update_comment":
                res = GameManager.ajax_update_comment(data);
                break;
            case "get_setting":
                res = GameManager.ajax_get_setting(data);
                break;
            case "update_setting":
                res = GameManager.ajax_update_setting(data);
                break;
            case "get_achievement_reward":
                res = GameManager.ajax_get_achievement_reward(data);
                break;
            case "get_achievement":
                res = GameManager.ajax_get_achievement(data);
                break;
            case "get_daily_mission_reward":
                res = GameManager.ajax_get_daily_mission_reward(data);
                break;
            case "get_daily_mission":
                res = GameManager.ajax_get_daily_mission(data);
                break;
            case "get_deck":
                res = GameManager.ajax_get_deck(data);
                break;
            case "update_deck":
                res = GameManager.ajax_update_deck(data);
                break;
            case "get_savior":
                res = GameManager.ajax_get_savior(data);
                break;
            case "sell_savior":
                res = GameManager.ajax_sell_savior(data);
                break;
            case "mix_savior":
                res = GameManager.ajax_mix_savior(data);
                break;
            case "evolution_savior":
                res = GameManager.ajax_evolution_savior(data);
                break;
            case "awake_savior":
                res = GameManager.ajax_awake_savior(data);
                break;
            case "favorite_savior":
                res = GameManager.ajax_favorite_savior(data);
                break;
            case "get_savior_dictionary":
                res = GameManager.ajax_get_savior_dictionary(data);
                break;
            case "set_savior_dictionary":
                res = GameManager.ajax_set_savior_dictionary(data);
                break;
            case "start_friendship":
                res = GameManager.ajax_start_friendship(data);
                break;
            case "do_friendship":
                res = GameManager.ajax_do_friendship(data);
                break;
            case "get_ministory":
                res = GameManager.ajax_get_ministory(data);
                break;
            case "get_accessory":
                res = GameManager.ajax_get_accessory(data);
                break;
            case "equip_accessory":
                res = GameManager.ajax_equip_accessory(data);
                break;
            case "sell_accessory":
                res = GameManager.ajax_sell_accessory(data);
                break;
            case "equip_costume":
                res = GameManager.ajax_equip_costume(data);
                break;
            case "get_mix_material":
                res = GameManager.ajax_get_mix_material(data);
                break;
            case "sell_mix_material":
                res = GameManager.ajax_sell_mix_material(data);
                break;
            case "get_evolution_material":
                res = GameManager.ajax_get_evolution_material(data);
                break;
            case "get_awake_material":
                res = GameManager.ajax_get_awake_material(data);
                break;
            case "sell_awake_material":
                res = GameManager.ajax_sell_awake_material(data);
                break;
            case "get_summon_material":
                res = GameManager.ajax_get_summon_material(data);
                break;
            case "get_galaxy":
                res = GameManager.ajax_get_galaxy(data);
                break;
            case "get_area":
                res = GameManager.ajax_get_area(data);
                break;
            case "get_stage":
                res = GameManager.ajax_get_stage(data);
                break;
            case "get_quest":
                res = GameManager.ajax_get_quest(data);
                break;
            case "get_supporter":
                res = GameManager.ajax_get_supporter(data);
                break;
            case "start_quest":
                res = GameManager.ajax_start_quest(data);
                break;
            case "finish_quest":
                res = GameManager.ajax_finish_quest(data);
                break;
            case "continue_quest":
                res = GameManager.ajax_continue_quest(data);
                break;
            case "start_arena":
                res = GameManager.ajax_start_arena(data);
                break;
            case "get_arena_matching":
                res = GameManager.ajax_get_arena_matching(data);
                break;
            case "start_arena_battle":
                res = GameManager.ajax_start_arena_battle(data);
                break;
            case "finish_arena_battle":
                res = GameManager.ajax_finish_arena_battle(data);
                break;
            case "get_item":
                res = GameManager.ajax_get_item(data);
                break;
            case "use_item":
                res = GameManager.ajax_use_item(data);
                break;
            case "equip_item":
                res = GameManager.ajax_equip_item(data);
                break;
            case "sell_item":
                res = GameManager.ajax_sell_item(data);
                break;
            case "do_summon":
                res = GameManager.ajax_do_summon(data);
                break;
            case "get_friend":
                res = GameManager.ajax_get_friend(data);
                break;
            case "request_friend":
                res = GameManager.ajax_request_friend(data);
                break;
            case "response_friend":
                res = GameManager.ajax_response_friend(data);
                break;
            case "delete_friend":
                res = GameManager.ajax_delete_friend(data);
                break;
            case "search_friend":
                res = GameManager.ajax_search_friend(data);
                break;
            case "get_presentbox":
                res = GameManager.ajax_get_presentbox(data);
                break;
            case "receive_presentbox":
                res = GameManager.ajax_receive_presentbox(data);
                break;
            case "count_presentbox":
                res = null;
                break;
            case "recover_act":
                res = GameManager.ajax_recover_act(data);
                break;
            case "expand_savior":
                res = GameManager.ajax_expand_savior(data);
                break;
            case "expand_item":
                res = GameManager.ajax_expand_item(data);
                break;
            case "do_mine":
                res = GameManager.ajax_do_mine(data);
                break;
            case "update_bgm":
                res = GameManager.ajax_update_bgm(data);
                break;
            case "get_payment_item":
                res = GameManager.ajax_get_payment_item(data);
                break;
            case "start_payment":
                res = GameManager.ajax_start_payment(data);
                break;
            case "do_payment":
                res = GameManager.ajax_do_payment(data);
                break;
            case "get_scenario":
                res = null;
                break;
            case "update_scenario":
                res = null;
                break;
            case "get_model_change":
                res = GameManager.ajax_get_model_change(data);
                break;
            case "do_model_change":
                res = GameManager.ajax_do_model_change(data);
                break;
            case "set_birthday":
                res = GameManager.ajax_set_birthday(data);
                break;
            case "release_prisoner":
                res = null;
                break;
            case "get_top_banner":
                res = null;
                break;
            case "get_tower_supporter":
                res = null;
                break;
            case "start_tower_quest":
                res = null;
                break;
            case "finish_tower_quest":
                res = null;
                break;
            case "get_tower_quest":
                res = null;
                break;
            case "continue_tower_quest":
                res = null;
                break;
            case "savior":
                res = null;
                break;
            case "unit_text":
                res = null;
                break;
            case "savior_skill":
                res = null;
                break;
            case "dress":
                res = null;
                break;
            case "dress_skill":
                res = null;
                break;
            case "weapon":
                res = null;
                break;
            case "weapon_skill":
                res = null;
                break;
            case "class_parameter":
                res = null;
                break;
            case "savior_ministory":
                res = null;
                break;
            case "finisher":
                res = null;
                break;
            case "passive_skill":
                res = null;
                break;
            case "active_skill":
                res = null;
                break;
            case "savior_grow":
                res = null;
                break;
            case "savior_awake":
                res = null;
                break;
            case "monster_skill":
                res = null;
                break;
            case "player_rank":
                res = null;
                break;
            case "summon":
                res = null;
                break;
            case "achievement":
                res = null;
                break;
            case "monster":
                res = null;
                break;
            case "ai":
                res = null;
                break;
            case "item":
                res = null;
                break;
            case "summon_material":
                res = null;
                break;
            case "galaxy":
                res = null;
                break;
            case "area":
                res = null;
                break;
            case "stage":
                res = null;
                break;
            case "quest":
                res = null;
                break;
            case "mission":
                res = null;
                break;
            case "scenario":
                res = null;
                break;
            case "accessory":
                res = null;
                break;
            case "awake_material":
                res = null;
                break;
            case "mix_material":
                res = null;
                break;
            case "bgm":
                res = null;
                break;
            case "bgm_shop":
                res = null;
                break;
            case "define":
                res = null;
                break;
            case "help":
                res = null;
                break;
            case "tips":
                res = null;
                break;
            case "monster_finisher":
                res = null;
                break;
            case "schedule":
                res = null;
                break;
            case "epic_scenario":
                res = null;
                break;
            case "daily_mission":
                res = null;
                break;
            case "unit_resource_body":
                res = null;
                break;
            case "unit_resource_hair":
                res = null;
                break;
            case "unit_resource_head":
                res = null;
                break;
            case "unit_resource_face":
                res = null;
                break;
            case "monster_resource":
                res = null;
                break;
            case "weapon_resource":
                res = null;
                break;
            case "bg_resource":
                res = null;
                break;
            case "common_motion":
                res = null;
                break;
            case "effect":
                res = null;
                break;
            case "preset_bgm":
                res = null;
                break;
            case "preset_se":
                res = null;
                break;
            case "savior_voice":
                res = null;
                break;
            case "unit_voice":
                res = null;
                break;
            case "item_shop":
                res = null;
                break;
            case "monster_passive_skill":
                res = null;
                break;
            case "monster_skill_id":
                res = null;
                break;
            case "unit_wear":
                res = null;
                break;
            case "wear":
                res = null;
                break;
            case "buy_item":
                res = null;
                break;
            case "weapon_type":
                res = null;
                break;
            case "battle_message":
                res = null;
                break;
            case "unit_initial_type":
                res = null;
                break;
            case "tower_stage":
                res = null;
                break;
            case "tower_quest":
                res = null;
                break;
            case "get_area_governance":
                res = null;
                break;
            case "set_area_governance":
                res = null;
                break;
            case "check_prisoner":
                res = null;
                break;
            case "do_scout":
                res = null;
                break;
            case "buy_bgm":
                res = null;
                break;
            case "get_bgm":
                res = null;
                break;
            case "get_bgm_scene":
                res = null;
                break;
            case "update_nickname":
                res = null;
                break;
            default :
                print("savior onAjaxDone 3");
                res = new Hashtable ();
                res["status"] = 400;
                res["type"] = "cancel";
                res["code"] = 1000;
                res["developerMessage"] = "apiが間違っています。";
                res["userMessage"] = "不正なapiがリクエストされました。";
                break;

        }
        // res is indexed for status and code only when it is non-null.
        Debug.Log("savior Ajax"
            + ":api=" + api
            + ":res=" + res
            + (res != null ? ":status=" + res["status"] + ":code=" + res["code"] : string.Empty)
            );
        return res;
    }

	/// <summary>
	/// Sends one API call. Returns 0 when the call was answered locally or handed to Connecting,
	/// and -1 when the name is in neither key table, in which case callback is never invoked.
	/// </summary>
	public static int Ajax(string api,Hashtable data,Action<Hashtable,Hashtable> callback) {
		
		// Raised here and lowered exactly once on each return path below; for network calls that
		// happens right after Connecting.Ajax is started, not when its callback runs.
		GameObject obj = GameManager.ShowConnecting (true);
		
		if(data == null) {
			data = new Hashtable();
		}

		Debug.Log ("savior api=" + api);
		Debug.Log ("userid=" + userid);
		
		data["application_version"] = APP_VER;
		Debug.Log ("#01:data.Count=" + data.Count);
		if( !(api.Equals("create_id")) ){
			
			// Every API except create_id needs userid set to a numeric string; int.Parse throws
			// otherwise.
			data["user_id"] = int.Parse(userid);
			// initialize authenticates with the stored user token, every other call with
			// connect_key.
			if( api.Equals("initialize") ){
				data["user_token"] = usertoken;
			}else{
				
				data["connect_key"] = connectkey;
			}
		}
		Debug.Log ("#02:data.Count=" + data.Count);

		Hashtable res = null;
		print("unity onAjaxDone 1");
		Debug.Log("unity onAjaxDone 2");

		res = LocalConnect(api,data);
		if( res != null ) {
            // A local answer reaches callback synchronously, with the request table as its first
            // argument.
            callback(data, res);
            ShowConnecting(false);
            return 0;
		}

		print ("savior Ajax:www");
		// phpkey is checked before mstkey, so a name present in both would go to the API host.
		if ( GameManager.phpkey.ContainsKey (api) ) {
			string pkey = GameManager.phpkey [api];
			string url = API_BASE + api + ".php";
			// Connecting.Ajax receives the full URL, the request table and this API's key, and
			// reports to callback when it finishes.
			obj.GetComponent<Connecting>().Ajax(url,data,pkey,callback);
            ShowConnecting(false);
            return 0;
        }else if (GameManager.mstkey.ContainsKey (api)) {
            string pkey = GameManager.mstkey [api];
			// Master downloads send no body; the fields added above are dropped.
			data = null;
			// Needs an mstlist entry for api with a file value; DownloadMaster adds such entries
			// for the masters it flags before DlMasters requests them.
			string url = MST_BASE + (string)((Hashtable)GameManager.mstlist [api])["file"];
			obj.GetComponent<Connecting>().Ajax(url,data,pkey, callback);
			ShowConnecting(false);
			return 0;
		}

        ShowConnecting(false);
		return -1;
	}
	
	public static void DownloadMaster(GameManager.onDlMasterDone done) {
		// Opened once and reused on later calls.
		if(masterdb == null) {
			masterdb = new SqliteDatabase(GameManager.masterdbpath);
		}
		Ajax("get_mstlist",null,(reqa,res2) => {
			
			// Any status other than 200 ends the download silently, and done is never called.
			if( (int)res2["status"] != 200 ) {
				return;
			}
			var mlist = (Hashtable)(res2["mstlist"]);
			foreach( Hashtable list in mlist.Values){
				// A master the device has never stored starts at version 0, so any other server
				// version flags it below.
				if (GameManager.mstver[list["name"]] == null) {
					GameManager.mstver[list["name"]] = 0;
				}

				// Versions may arrive as strings; they are parsed so the int comparison below
				// works, e.g. "4" becomes 4.
				if (!(list["version"].GetType().FullName.Equals("System.Int32"))) {
					list["version"] = int.Parse((string)(list["version"]));
				}
				// Flags a master whose server version differs from the stored one, in either
				// direction, unless it is in yetmaster; e.g. stored 3 and server 4 sets update,
				// sets tablename to the name plus "_mst", and stores the entry in mstlist.
				if ((int)(list["version"]) != (int)(GameManager.mstver[(string)(list["name"])]) &&
				    System.Array.IndexOf(GameManager.yetmaster, (string)(list["name"])) == -1) {
					list["update"] = true;
					list["tablename"] = list["name"] + "_mst";
					GameManager.mstlist[list["name"]] = list;
					print ("savior DownloadMaster:tablename="+list["tablename"]);
				}
			}
			// Runs even when nothing was flagged, in which case DlMasters finishes at once and
			// calls done.
			DlMasters(done);
		});
	}

	/// <summary>
	/// Downloads flagged masters strictly one at a time: it finds the first entry with update true,
	/// requests it and returns; that request's callback clears the flag and calls DlMasters again
	/// for the next one. When no entry is flagged, the stored mstlist version is advanced and done
	/// runs.
	/// </summary>
	private static void DlMasters(GameManager.onDlMasterDone done) {
		foreach (Hashtable mst in mstlist.Values) {
			// Every mstlist entry must carry a boolean update value, or this cast throws.
			if((bool)(mst["update"])) {
				Ajax((string)(mst["name"]),null,(req, res) => {
					if((int)res["status"] == 200) {
						string table = (string)(mst["tablename"]);
						// Drops and recreates the table, so each download replaces the whole table
						// rather than merging rows into it.
						CreateDbTable(masterdb,table,true);
						print ("savior DlMasers:tablename=" + table);
						Hashtable md = res;
                        // Records are looked up under the table name, then under its rootkey
                        // alias; if neither applies, the top level of the response is itself taken
                        // as the record map.
                        if (md.ContainsKey(table)) {
                            md = (Hashtable)(md[table]);
                        } else {
                        	if (rootkey.ContainsKey(table)) {
								md = (Hashtable)(md[(string)rootkey[table]]);
							}
                        }
                        foreach(Hashtable data in md.Values) {
                        	// String fields become numbers so the index columns receive numeric
                        	// values and the JSON stored in data keeps numbers.
                        	Hashtable value = ChangeStringToNumber(data);
                        	print ("savior "+Json.Encode(value));
							string ins = "insert into " + table + " ( ref, ";
							string val = "values( 0, ";
							List<object> columns = (List<object>)(indexkey[table]);
							// Follows the indexkey pairs in schema order so each value lands in
							// its own column. A missing non-text field is written as SQL null; a
							// missing text field becomes an empty quoted string, since
							// Convert.ToString of null returns an empty string.
							for (int i = 0; i < columns.Count; i += 2) {
								string key = (string)columns[i];
								ins += key + ", ";
								if(((string)columns[i + 1]).Equals("text")) {
									// Text is quoted with inner quotes doubled, so say "hi" is
									// written as "say ""hi""" in the SQL.
									val += "\"" + Convert.ToString(value[key]).Replace("\"", "\"\"") + "\", ";
								} else {
									val += (value[key] ?? "null") + ", ";
								}
							}
							print ("savior "+mst["name"]+"="+ Json.Encode(value));
							// The full record is stored encrypted with this master's key and the
							// mst IV, the same pair GetSqlCommon picks when reading the table
							// back.
							val = val + "\"" + requestEncrypt(Json.Encode(value),GameManager.mstkey[(string)(mst["name"])],GameManager.mstkey["mst"]) + "\" )";
							ins = ins + "data ) " + val;
							print ("savior DlMasters:sql=" + ins);
							masterdb.ExecuteNonQuery(ins);
						}
					    mst["update"] = false;
					    // The new version is saved after each finished table, so the stored
					    // version map already includes it if a later table fails.
					    GameManager.mstver[(string)(mst["name"])] = mst["version"];
					    // PlayerPrefs keeps the whole version map as one JSON string under
					    // OHDefines.MST_VER.
					    PlayerPrefs.SetString(OHDefines.MST_VER, Json.Encode(GameManager.mstver));
					    DlMasters(done);
					}else if((int)(res["status"]) == 400) {
						Debug.Log ("savior DlMasters:error:status=" + res["status"]);
					    mst["update"] = false;
						string[] newlist = new string[GameManager.yetmaster.Length + 1];
						System.Array.Copy(GameManager.yetmaster,newlist,GameManager.yetmaster.Length);
						newlist[GameManager.yetmaster.Length] = (string)(mst["name"]);
					    GameManager.yetmaster = newlist;
					    mstlist.Remove(mst["name"]);
					    DlMasters(done);
					}else {
						Debug.Log ("savior DlMasters:error:status=" + res["status"]);
					}			
				});
				return;
			}
		}
		// mstlist's own version advances only after every flagged table has finished or been
		// dropped.
		mstver["mstlist"] = mstver["mstlistnew"];
		PlayerPrefs.SetString(OHDefines.MST_VER, Json.Encode(mstver));
		Debug.Log("savior DlMasters:end");
        done();
	}

    /// <summary>
    /// Returns a converted shallow copy and leaves the input unchanged. Each value is tried as int,
    /// long, float, then double; for a non-string the (string) cast throws and the catch moves on
    /// to the next try. Nested Hashtables are converted recursively, lists are left as they are.
    /// Example: "12" becomes int, "3000000000" long, "1.5" float, and "abc" stays a string.
    /// </summary>
    private static Hashtable ChangeStringToNumber(Hashtable src)
    {
        Hashtable tmp = (Hashtable)src.Clone();
     
        // Iterates the source's keys while writing into the clone; setting values in the same
        // Hashtable during enumeration would make the enumerator throw.
        foreach (string key in src.Keys)
        {
            try
            {
                tmp[key] = int.Parse((string)tmp[key]);
                continue;
            }
            catch (Exception ex) { }
			
            try
            {
				tmp[key] = long.Parse((string)tmp[key]);
				continue;
			}
			catch (Exception ex) { }
			
            try
            {
				tmp[key] = float.Parse((string)tmp[key]);
				continue;
			}
			catch (Exception ex) { }
			
            try
            {
				tmp[key] = double.Parse((string)tmp[key]);
				continue;
			}
			catch (Exception ex) { }

            if (tmp[key] != null && tmp[key].GetType().Name.Equals("Hashtable"))
            {
				tmp[key] = ChangeStringToNumber((Hashtable)tmp[key]);
			}
			continue;
		}
		return tmp;
	}
	
	/// <summary>
	/// Builds a table from indexkey: _id integer primary key, ref, one column per name/type pair,
	/// then data text. With drop an existing table of that name is removed first; without it SQLite
	/// rejects creating a table that exists. Returns true when sqlite_master lists the table
	/// afterwards. Example: unit_text_mst gets _id, ref, unit_id integer and data text.
	/// </summary>
	public static bool CreateDbTable(SqliteDatabase db,string table,bool drop) {
		
		if( drop ) {
			DataTable dt = db.ExecuteQuery("select name from sqlite_master where type='table' and name='" + table + "'");
			
			if( dt.Rows.Count > 0 ) {
				db.ExecuteNonQuery("drop table " + table + string.Empty);
			}
		}
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.AppendLine("create table " + table + "(_id integer primary key,ref integer,");
		print("savior table="+table+":indexkey[table]="+indexkey[table]);
		// table must have an indexkey entry; a missing one makes the list lookup null and Count
		// throws.
		for (int i = 0; i < ((List<object>)(indexkey[table])).Count; i += 2) {
			string key = (string)(((List<object>)(indexkey[table]))[i]);
			string val = (string)(((List<object>)(indexkey[table]))[i+1]);
			sb.AppendLine(key + " " + val + ",");
		}
		sb.AppendLine("data text)");
		
        db.ExecuteNonQuery(sb.ToString());
		DataTable dt1 = db.ExecuteQuery("select name from sqlite_master where type='table' and name='" + table + "'");
		Debug.Log("savior CreateTable table=" + table + ":dt=" + dt1.Rows.Count);
		return dt1.Rows.Count == 1;
	}
	
	/// <summary>
	/// Same schema steps as CreateDbTable, but through the Ex query methods and without the log
	/// lines.
	/// </summary>
	public static bool CreateDbTableEx(SqliteDatabase db,string table,bool drop) {
		
		if( drop ) {
			DataTable dt = db.ExecuteQueryEx("select name from sqlite_master where type='table' and name='" + table + "'");
			
            if (dt.Rows.Count > 0)
            {
				db.ExecuteNonQueryEx("drop table " + table + string.Empty);
			}
		}

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendLine("create table " + table + "(_id integer primary key,ref integer,");
        for (int i = 0; i < ((List<object>)(indexkey[table])).Count; i += 2)
        {
            string key = (string)(((List<object>)(indexkey[table]))[i]);
            string val = (string)(((List<object>)(indexkey[table]))[i + 1]);
            sb.AppendLine(key + " " + val + ",");
        }
        sb.AppendLine("data text)");

        db.ExecuteNonQueryEx(sb.ToString());
        DataTable dt1 = db.ExecuteQueryEx("select name from sqlite_master where type='table' and name='" + table + "'");
        return dt1.Rows.Count == 1;
    }

    /// <summary>
    /// Encrypts UTF-8 text with Rijndael in CBC mode and PKCS7 padding, using the UTF-8 bytes of
    /// aes_key and aes_iv directly as key and IV, and returns Base64. A 256-bit block differs from
    /// AES's fixed 128-bit block, so the reading side must use the same block size.
    /// </summary>
    public static string requestEncrypt(string text, string aes_key, string aes_iv)
    {

        RijndaelManaged aes = new RijndaelManaged();

        aes.Padding = PaddingMode.PKCS7;
        aes.Mode = CipherMode.CBC;
        aes.KeySize = KeySize;
        aes.BlockSize = BlockSize;

		byte[] byteKey = System.Text.Encoding.UTF8.GetBytes(aes_key);
		byte[] byteIV = System.Text.Encoding.UTF8.GetBytes(aes_iv);

        /**************The**Encrypted***************/
        ICryptoTransform encrypter = aes.CreateEncryptor(byteKey, byteIV);
        MemoryStream ms_enc = new MemoryStream();
        CryptoStream cs_enc = new CryptoStream(ms_enc, encrypter, CryptoStreamMode.Write);
        byte[] plainByte = System.Text.Encoding.UTF8.GetBytes(text);

        cs_enc.Write(plainByte, 0, plainByte.Length);
        // FlushFinalBlock writes the padded last block; without it the final block would be
        // missing from ms_enc.
        cs_enc.FlushFinalBlock();
        byte[] resultByte = ms_enc.ToArray();

        // Example: 10 bytes of text pad to one 32-byte block and come out as 44 Base64 characters;
        // 40 bytes pad to 64 and give 88.
        return Convert.ToBase64String(resultByte);
        /**********END**The**Encrypted***************/
    }

    public static string responseDecrypt(string text, string aes_key, string aes_iv)
    {

        RijndaelManaged aes = new RijndaelManaged();

        aes.Padding = PaddingMode.PKCS7;
		// A null IV selects ECB, which takes no IV; otherwise CBC, matching requestEncrypt.
		if (aes_iv == null) {
			aes.Mode = CipherMode.ECB;
		} else {
			aes.Mode = CipherMode.CBC;
		}
		aes.KeySize = KeySize;
        aes.BlockSize = BlockSize;

		byte[] byteKey = System.Text.Encoding.UTF8.GetBytes(aes_key);
        byte[] byteIV;

		if (aes_iv == null) {
			byteIV = null;
		} else {
			byteIV = System.Text.Encoding.UTF8.GetBytes (aes_iv);
		}

        /**************The**Decrypt***************/
        ICryptoTransform decrypter = aes.CreateDecryptor(byteKey, byteIV);
        // Text that is not valid Base64 throws FormatException here.
        byte[] byteText = System.Convert.FromBase64String(text);
        // The buffer is as long as the ciphertext, which after PKCS7 padding is never shorter than
        // the plaintext; the unused tail stays zero and TrimEnd('\0') strips it, along with any
        // NUL characters the plaintext itself ended with.
        byte[] resultByte = new byte[byteText.Length];

        MemoryStream ms_dec = new MemoryStream(byteText);
        CryptoStream cs_dec = new CryptoStream(ms_dec, decrypter, CryptoStreamMode.Read);

        cs_dec.Read(resultByte, 0, resultByte.Length);

        return System.Text.Encoding.UTF8.GetString(resultByte).TrimEnd('\0');
        /**********END**The**Decrypt************/
    }

    /// <summary>
    /// Reads the live BGM player's volume as 0 to 100, so 0.35 gives 35, falling back to volume_bgm
    /// when no player exists; the setter changes only a live player and never updates volume_bgm.
    /// </summary>
    public static int BGM_Volume {
        get{ 
            return GameManager.mpBgm == null ? GameManager.volume_bgm : (int)Math.Round(GameManager.mpBgm.volume * 100.0f);
        }
        set{
            if (GameManager.mpBgm != null) {
                GameManager.mpBgm.volume = value / 100.0f;
            }
        }
    }

    /// <summary>
    /// Same pattern as BGM_Volume, for the sound-effect player and volume_se.
    /// </summary>
    public static int SE_Volume {
        get{ 
		
      		return GameManager.mpWav == null ? GameManager.volume_se : (int)Math.Round(GameManager.mpWav.volume * 100.0f);
		}
		set{
		    if (GameManager.mpWav != null) {
                GameManager.mpWav.volume = value / 100.0f;
            }
        }
    }

    /// <summary>
    /// Same pattern as BGM_Volume, for the voice player and volume_voice.
    /// </summary>
    public static int Voice_Volume {
        get{ 
            return GameManager.mpVce == null ? GameManager.volume_voice : (int)Math.Round(GameManager.mpVce.volume * 100.0f);
        }
        set{
			if (GameManager.mpVce != null) {
                GameManager.mpVce.volume = value / 100.0f;
            }
        }
    }

    /// <summary>
    /// Plays a non-looping sound through SoundManager without keeping the player; the result only
    /// decides which log line is written.
    /// </summary>
    public static void Play(string fname) {
		log("GameManager", "Play->" + fname);
		
		MediaPlayer mp = SoundManager.Instance.Play(fname, false);
		if(mp == null) {
			log ("GameManager", "<-Play is Null!!");
		}else{
			log ("GameManager", "<-Play is not Null!");		
		}
		log ("GameManager", "<-Play");
		
	}

	/// <summary>
	/// With no argument this is playBgm(null, false): a playing track fades out with nothing queued
	/// after it, and with no player nothing happens.
	/// </summary>
	public static bool playBgm() {
		return playBgm(null, false);
	}

	public static bool playBgm(string fname) {
		// An empty name stops the BGM at once, without any fade.
		if (fname != null && fname.Equals(string.Empty)) {
			return ctrlBgm(null, false);
		}
		// Strips the first four characters when the name starts with "Bgm", so "Bgm_bgm03" becomes
		// "bgm03"; a track started through this overload always loops.
		if (fname != null && fname.StartsWith("Bgm")) {
			fname = fname.Substring(4);
		}
		return playBgm(fname, true);
	}
	
    /// <summary>
    /// With no player the track starts immediately. With a player and the same track already
    /// current, nothing changes. Otherwise the volume drops one step now, the new name is queued,
    /// and BgmFadeTimer is scheduled to keep stepping down and then start the queued track.
    /// </summary>
    public static bool playBgm(string fname, bool notending) {
		log("GameManager", "playBgm->"+fname);

        if (GameManager.mpBgm == null) {

            log("GameManager", "playBgm:#01");
            ctrlBgm(fname,notending);

			mNowBgm = fname;
			mNextBgm = null;
			log("GameManager", "playBgm:#02");
        }else{
			log("GameManager", "playBgm:#03");
			if (mNowBgm != null && fname != null && mNowBgm == fname) {
				log("GameManager", "playBgm:#04");
				return true;
			}
			log("GameManager", "playBgm:#05");
			// Example with defaults: volume 50 minus a step of 3.5 gives 46.5, sent to the player
			// as 0.465.
			mBgmVol -= mBgmFade;
			GameManager.mpBgm.volume = mBgmVol / 100.0f;
			mNowBgm = null;
			mNextBgm = fname;
			mNextBgmLoop = notending;
			
			// mBgmDelay is in milliseconds; postDelayed converts it to seconds for the player.
			postDelayed(BgmFadeTimer,mBgmDelay);

			log("GameManager", "<-playBgm:vol");
		}
		return true;
	}

	/// <summary>
	/// Current players; this class sets kind 2 on the BGM player, 1 on sound-effect players and 0
	/// on the voice player.
	/// </summary>
	public static MediaPlayer mpBgm = null;
	public static MediaPlayer mpWav = null;
	public static MediaPlayer mpVce = null;

	// BGMのStop指示が来た場合に、一度BGMをVolume"0"にし "1/10秒おき"に、
	// Volume0.1%(defaultvol("Volume 1" "100%"))づつの微調整をしながら指定時間内に音量"0"にする
	public static int volBgmSeek = 35;
	/// <summary>
	/// Interval between fade steps, in milliseconds.
	/// </summary>
	private static int mBgmDelay= 100;
	/// <summary>
	/// mBgmVol, mSeVol and mBgmMaxVol start at volBgmSeek (35) and mBgmFade is a tenth of it, 3.5
	/// per step; volBgmSeek is declared above these, so it is already set when they initialize.
	/// </summary>
	private static float mBgmVol = volBgmSeek;
	private static float mSeVol = volBgmSeek;
	private static float mBgmMaxVol = volBgmSeek;
	private static float mBgmFade = volBgmSeek / 10.0f;
	
	/// <summary>
	/// Sets the fade step interval in milliseconds for later fades.
	/// </summary>
	public static void setBgmFade(int tm) {
		mBgmDelay = tm;
	}
	
	/// <summary>
	/// Estimated milliseconds left in a BGM fade, steps remaining times the interval. Example:
	/// mBgmVol 17.5, step 3.5 and interval 100 give 500. Returns 0 when the volume equals
	/// mBgmMaxVol or is already below one step.
	/// </summary>
	public static long getBgmFadeLeftTime() {
		if (mBgmVol == mBgmMaxVol || mBgmVol < mBgmFade) {
			return 0L;
		}else{
			return (long)((mBgmVol / mBgmFade) * mBgmDelay);
		}
	}
	
	private static string mNextBgm;
	public static string mNowBgm;
	public static int mBgmWaitStt = 0;
	private static bool mNextBgmLoop;
	/// <summary>
	/// Installed as mpBgm.mBgmFadeTimer by postDelayed. Each call lowers mBgmVol by one step; once
	/// it is below one step the fade fields are cleared, mBgmVol returns to mBgmMaxVol and the
	/// queued track starts, or the BGM stops if none is queued. From 50, fourteen steps of 3.5,
	/// counting the one playBgm takes, reach 1.0, and the next call switches.
	/// </summary>
	private static void BgmFadeTimer() {
		log("GameManager", "BgmFadeTimer->"+mBgmVol+" < "+mBgmFade);
		if ( mBgmVol < mBgmFade ){
			log("GameManager", "run:Stop to Next:"+mNextBgm);
			// Both fade fields are cleared so no fade callback stays installed on the player.
			mpBgm.fadestart = 0.0f;
			mpBgm.mBgmFadeTimer = null;
			mBgmVol = mBgmMaxVol;
			ctrlBgm(mNextBgm, mNextBgmLoop);
			mNowBgm = mNextBgm;
			mNextBgm = null;
		}else{
			mBgmVol -= mBgmFade;
			GameManager.mpBgm.volume = mBgmVol / 100.0f;
			// Later intervals use mBgmDelay converted from milliseconds to seconds.
			GameManager.mpBgm.mBgmDelay = mBgmDelay / 1000.0f;
			mNowBgm = null;
			log("GameManager", "BgmFadeTimer:fade:mBgmVol="+mpBgm.volume);
		}
		log("GameManager", "<-BgmFadeTimer");
	}

	private static string szBgm = null;
    /// <summary>
    /// Stops the BGM when fname is null: the player is stopped, released and destroyed with its
    /// GameObject found by name, and mpBgm is cleared. Otherwise the existing player is stopped and
    /// reused, or a kind-2 player is created, then reset, set to loop or not, given any pending
    /// listeners, set to volume_bgm and loaded with the file.
    /// </summary>
    private static bool ctrlBgm(string fname, bool notending) {
		log("GameManager", "ctrlBgm->"+fname);
		// 停止
		if (fname == null) {
			log("GameManager", "ctrlBgm#01");
			if (GameManager.mpBgm != null) {
				log("GameManager", "ctrlBgm#02");
				GameManager.mpBgm.volume = 0;
				GameManager.mpBgm.stop();
				GameManager.mpBgm.release();
				// Destroy is deferred to the end of the frame, so mpBgm.name can still be read on
				// the next line to find and destroy the player's GameObject.
				GameObject.Destroy(GameManager.mpBgm);
				GameObject mpo = GameObject.Find( GameManager.mpBgm.name );
				if( mpo != null ) {
					log("GameManager", "ctrlBgm:Destroy:"+mpo.name);
					GameObject.Destroy( mpo );
				}
				GameManager.mpBgm = null;
			}
			fname = null;
			log("GameManager", "ctrlBgm#03");
			return true;
        }
		
		// 同一の場合、終了
		log("GameManager", "ctrlBgm#04");
		if (fname == szBgm && GameManager.mpBgm != null) {
			return true;
		}
		
		log("GameManager", "ctrlBgm#05");
        if (GameManager.mpBgm != null) {
            GameManager.mpBgm.stop();
        }
		
		log("GameManager", "ctrlBgm#06");
        if (GameManager.mpBgm == null) {
            GameManager.mpBgm = SoundManager.Instance.createMediaPlayer(fname);
            if (GameManager.mpBgm == null) {
				log("GameManager", "ctrlBgm#07:mpBgm is null");
                return false;
            }
            GameManager.mpBgm.kind = 2;
			log("GameManager", "ctrlBgm#08");
        }
		
		log("GameManager", "ctrlBgm#09");
        if (GameManager.mpBgm == null) {
			log("GameManager", "ctrlBgm#10:mpBgm is null");
            return false;
        }
        GameManager.mpBgm.reset();
        GameManager.mpBgm.setLooping(notending);
        // Listeners registered through setMpCompletionListener and setMpStartListener go to the
        // next player prepared and are then cleared, so each registration is used once.
        GameManager.mpBgm.mOnCompletionListener = mplstn;
        mplstn = null;
        GameManager.mpBgm.mOnStartListener = mpstlstn;
		mpstlstn = null;
		log("GameManager", "ctrlBgm#11");
        // mBgmVol restarts at volume_bgm, the level the next fade steps down from.
        mBgmVol = GameManager.volume_bgm;
		GameManager.mpBgm.volume = GameManager.volume_bgm / 100.0f;
		GameManager.mpBgm.SetDataSource(fname, false);
		
		log("GameManager", "<-ctrlBgm:mpBgm.volume=" + GameManager.mpBgm.volume + ", mBgmVol=" + mBgmVol);
		return true;
    }

    /// <summary>
    /// Stops and releases the voice player.
    /// </summary>
    public static bool playVoice() {
		return playVoice(null,false);
	}

    public static bool playVoice(int savior_id, int category, int option = 0, bool emotion = false, bool sync = false) {
        log("playVoice", "savior_id=" + savior_id + ", category=" + category + ", option=" + option + ", emotion=" + emotion);
        string fname;
		if(emotion) {
        	// Builds "cv" or "vc" followed by three zero-padded three-digit numbers; savior 12,
        	// category 3, option 0 gives "vc012003000", or "cv012003000" with emotion. Numbers of
        	// 1000 or more widen the name.
        	fname = string.Format("cv{0:D3}{1:D3}{2:D3}",savior_id,category,option);
        }else{
        	fname = string.Format("vc{0:D3}{1:D3}{2:D3}",savior_id,category,option);
        }
        return playVoice(fname,sync);
    }

    private static string szVce = null;
    /// <summary>
    /// Null or empty stops and releases the voice player. Names not starting with cv or vc are
    /// refused with false. When the same file is current and a player exists it is rewound and
    /// restarted; otherwise the player is reused or created with kind 0, loaded, given the pending
    /// listeners and started at volume_voice.
    /// </summary>
    public static bool playVoice(string fname, bool sync = false) {
		log("playVoice", ""+fname);
        if( string.IsNullOrEmpty(fname) ) {
            if (GameManager.mpVce != null) {
                GameManager.mpVce.stop();
                GameManager.mpVce.release();
                GameManager.mpVce = null;
            }
            return true;
        }
        if(!fname.StartsWith("cv") && !fname.StartsWith("vc")){
            return false;
        }
        if (fname == szVce && GameManager.mpVce != null) {
            GameManager.mpVce.pause();
            GameManager.mpVce.seekTo(0.0f);
            GameManager.mpVce.start();
			return true;
        }

        if (GameManager.mpVce != null) {
			GameManager.mpVce.stop();
		}
		
		log("GameManager", "playVoice#06");
        if (GameManager.mpVce == null) {
            GameManager.mpVce = SoundManager.Instance.createMediaPlayer(fname);
            if (GameManager.mpVce == null) {
				log("GameManager", "playVoice#07:mpVce is null");
                return false;
            }
            GameManager.mpVce.kind = 0;
		}
		
		log("GameManager", "playVoice#08");
        GameManager.mpVce.reset();
        GameManager.mpVce.SetDataSource(fname,sync);
        GameManager.mpVce.setLooping(false);
        GameManager.mpVce.mOnCompletionListener = mplstn;
        mplstn = null;
        GameManager.mpVce.mOnStartListener = mpstlstn;
		mpstlstn = null;
		
        GameManager.mpVce.volume = GameManager.volume_voice / 100.0f;
        GameManager.mpVce.start();
        log("GameManager", "<-playVoice");
        return true;
	}

    private static MediaPlayer.OnCompletionListener mplstn = null;
    /// <summary>
    /// Queues a start listener for the next player prepared by ctrlBgm, playVoice or playSe;
    /// setMpCompletionListener below does the same for completion.
    /// </summary>
    public static void setMpStartListener (MediaPlayer.OnStartListener lstn) {
        mpstlstn = lstn;
    }
    private static MediaPlayer.OnStartListener mpstlstn = null;
    public static void setMpCompletionListener (MediaPlayer.OnCompletionListener lstn) {
        mplstn = lstn;
    }
    
    /// <summary>
    /// Returns the player's kind, or -1 for null.
    /// </summary>
    public static int getMpKind(MediaPlayer mp) {
		if(mp != null) {
        	return mp.kind;
        }
        return -1;
    }
    
    /// <summary>
    /// Waits up to five frames for the tap sound to start, then until it stops; if it has not
    /// started within those five frames the coroutine ends after them.
    /// </summary>
    public static IEnumerator WaitTapSe(){
        for (int i = 0; i < 5; i++)
        {
            yield return null;
            if (IsPlayTap())
            {
                break;
            }
        }
        while (IsPlayTap())
        {
            yield return null;
        }
    }

    /// <summary>
    /// True only when a TapSound object exists, has an AudioSource, and that source is playing.
    /// </summary>
    public static bool IsPlayTap()
    {
        GameObject tapse = GameObject.Find("TapSound");
        if (tapse == null)
        {
            return false;
        }
        AudioSource AS = tapse.GetComponent<AudioSource>();

        if (AS == null)
        {
            return false;
        }
        return AS.isPlaying;
    }

    private static string szWav = null;

    public static bool playSe() {
        return playSe (null);
    }

    /// <summary>
    /// se00 is the tap sound: the AudioSource on TapSound is restarted from the beginning. A null
    /// name stops the current effect player. Any other name starts a new kind-1 player named after
    /// the file, or file_tag when a tag is given.
    /// </summary>
    public static bool playSe(string fname, string tag = null) {
        if (fname != null && fname.Equals("se00"))
        {
            GameObject tapse = GameObject.Find("TapSound");
            if (tapse == null)
            {
                return false;
            }
            AudioSource AS = tapse.GetComponent<AudioSource>();

            if (AS == null)
            {
                return false;
            }
            if (AS.isPlaying)
            {
                AS.Stop();
            }
            AS.Play();
            return true;
        }

        log("playSe", ""+fname + "_" + tag);
        // Stop path: the current player is stopped and released, another kind-1 player under
        // SoundManager becomes mpWav (the last one found, or null), and the stopped player's
        // GameObject is destroyed by name.
        if (fname == null) {
            if (GameManager.mpWav != null) {
				log("playSe", "STOP="+GameManager.mpWav.name);
                GameManager.mpWav.stop();
                GameManager.mpWav.release();
				MediaPlayer mpnew = null;
				GameObject go = GameObject.Find("SoundManager");
				if( go != null ){
					foreach( MediaPlayer mp in go.GetComponentsInChildren<MediaPlayer>() ) {
						if ( mp.kind == 1 ) {
							mpnew = mp;
						}
					}
				}
				GameObject mpo = GameObject.Find(GameManager.mpWav.name);
				if( mpo != null ) {
					log("playSe", "Kill SE="+mpo.name);
					GameObject.Destroy( mpo );
				}
				GameManager.mpWav = mpnew;
				if ( mpnew != null ) {
					log("playSe", "New SE="+GameManager.mpWav.name);				
				}
				
            }
			return true;
        }
		
		// Caps overlapping effects: when three or more kind-1 players exist, the first in
		// GetComponentsInChildren order is stopped before the new one starts.
		int wc = 0;
		GameObject sm = GameObject.Find("SoundManager");
		if( sm != null ){
			MediaPlayer first = null;
			foreach( MediaPlayer mp in sm.GetComponentsInChildren<MediaPlayer>() ) {
				if ( mp.kind == 1 ) {
					if (wc == 0){
						first = mp;
					}
					wc++;
				}
			}
			
			if (wc >= 3 && first != null) {
				Debug.Log ("MediaPlayer:Update:Complete:stop=" + first.name);
				stopSe(first.name);
			}
		}


		log ("GameManager", "playVoice#06");
		string dname = fname;
		if (!string.IsNullOrEmpty (tag)) {
			dname = fname + "_"+tag;
		}
		GameObject obj = GameObject.Find (dname);
		// An object with this exact name means the same sound with the same tag is still present;
		// it is not restarted and false is returned.
		if( obj != null ) {
			return false;
		}
		GameManager.mpWav = SoundManager.Instance.createMediaPlayer(dname);

		if (GameManager.mpWav == null) {
			log ("GameManager", "playVoice#07:mpVce is null");
			return false;
		}
		GameManager.mpWav.tag = tag;
		GameManager.mpWav.kind = 1;

		log ("GameManager", "playVoice#08:" + mplstn);
		GameManager.mpWav.reset ();
		GameManager.mpWav.SetDataSource (fname, false);
		GameManager.mpWav.setLooping (false);
		GameManager.mpWav.mOnCompletionListener = mplstn;
		mplstn = null;
		GameManager.mpWav.mOnStartListener = mpstlstn;
		mpstlstn = null;
		GameManager.mpWav.volume = GameManager.volume_se / 100.0f;
		GameManager.mpWav.start ();
		log ("GameManager", "<-playSe");
		return true;
	}

    /// <summary>
    /// Uses the same name rule as playSe, the file name or file_tag, to find a player's GameObject.
    /// </summary>
    private static MediaPlayer FindMediaPlayer(string fname, string tag)
    {
        MediaPlayer mp = null;
        if (!string.IsNullOrEmpty(tag))
        {
            fname = fname + "_" + tag;
        }
        GameObject obj = GameObject.Find(fname);
        if (obj != null)
        {
			mp = obj.GetComponent<MediaPlayer>();
        }

        return mp;
    }
    
	/// <summary>
	/// Makes the found player current and runs playSe's stop path on it, which also makes another
	/// remaining effect player current.
	/// </summary>
	public static bool stopSe(string fname, string tag = null) {
		MediaPlayer mp = FindMediaPlayer(fname,tag);
		if (mp != null) {
			GameManager.mpWav = mp;
			GameManager.playSe ();
			return true;
		} else {
			return false;
		}
	}

    /// <summary>
    /// Fade-out steps for the effect player, using the BGM step size; once the volume is below one
    /// step, the effect is stopped through playSe().
    /// </summary>
    private static void SeFadeTimer() {
        log("GameManager", "SeFadeTimer->"+mSeVol+" < "+mBgmFade);
        if ( mSeVol < mBgmFade ){
            playSe();
        }else{
            mSeVol -= mBgmFade;
            GameManager.mpWav.volume = mSeVol / 100.0f;
            GameManager.mpWav.mBgmDelay = mBgmDelay / 1000.0f;
            log("GameManager", "SeFadeTimer:fade:mSeVol="+mpWav.volume);
        }
        log("GameManager", "<-SeFadeTimer");
    }
    
    /// <summary>
    /// Starts a fade from volume_se. The first interval is delay exactly as passed; each
    /// SeFadeTimer step then sets the interval to mBgmDelay / 1000, which is 0.1 with the default
    /// of 100. Nothing happens with no effect player or with volume_se at 0.
    /// </summary>
    public static void fadeOutSe(float delay) {
        if (GameManager.mpWav != null && volume_se > 0) {
        	log("GameManager", "  ->"+mSeVol+" < "+mBgmFade);

	        mSeVol = volume_se;
	        mpWav.mBgmFadeTimer = SeFadeTimer;
	        mpWav.mBgmDelay = delay;
	
	        mpWav.fadestart = Time.time;
		}
    }

    private void printException(Exception e)
    {
		Debug.Log(e.Message);
    }

    /// <summary>
    /// Installs callback on the BGM player with the delay converted from milliseconds to seconds
    /// and marks the start time.
    /// </summary>
    private static void postDelayed(MediaPlayer.OnBgmFadeTimer callback, float delay)
    {
        log("GameManager", "postDelayed->"+delay);
        mpBgm.mBgmFadeTimer = callback;
        mpBgm.mBgmDelay = delay / 1000.0f;
        mpBgm.fadestart = Time.time;
        log("GameManager", "<-postDelayed:"+mpBgm.mBgmDelay);
    }
    
    private static void log(string title, string msg) {
        Debug.Log(title + "\t" + msg);
    }

	/// <summary>
	/// Runs GetSql with limit 1 and returns that row, or null when nothing matched.
	/// </summary>
	public static Hashtable GetSqlOne(string table, string where = null, string order = null, int offset = 0)
	{
        List<Hashtable> ret = GameManager.GetSql(table, where, order, offset, 1);
        if (ret != null && ret.Count == 1)
        {
            return ret[0];
        }
        return null;
	}

    /// <summary>
    /// Decrypts each row's data column with the table's key and the mst IV, decodes the JSON, adds
    /// the _id and ref columns, and for a few tables attaches related rows through nested GetSql
    /// calls. Returns an empty list when the query produced no table.
    /// </summary>
    public static List<Hashtable> GetSql(string table, string where = null, string order = null, int offset = 0, int limit = 0)
	{
        List<Hashtable> rht = new List<Hashtable>();

        string pkey;
        DataTable dt = GetSqlCommon(out pkey, table, where, order, offset, limit);
		if (dt == null) {
			return rht;
		}
		
        foreach (DataRow row in dt.Rows)
        {
            Hashtable temp = Json.Decode(GameManager.responseDecrypt((string)row["data"], pkey, GameManager.mstkey["mst"]));
            // The data column is decrypted a second time here only to build the log line.
            print("savior GameManager.GetSql data=" + GameManager.responseDecrypt((string)row["data"], pkey, GameManager.mstkey["mst"]));
            temp["_id"] = row["_id"];
            temp["ref"] = row["ref"];

            switch (table)
            {
                case "get_deck":
                    // Each get_deck row gets its savior rows as a list under get_savior.
                    temp["get_savior"] = GameManager.GetSql("get_savior", "user_savior_id = " + temp["user_savior_id"], null, 0, 0);
                    break;
                case "savior_mst":
                    if (temp["dress_id"] != null)
                    {
                        temp["dress_mst"] = GameManager.GetSql("dress_mst", "dress_id = " + temp["dress_id"], null, 0, 0);
                    }
                    if (temp["weapon_id"] != null)
                    {
                        temp["weapon_mst"] = GameManager.GetSql("weapon_mst", "weapon_id = " + temp["weapon_id"], null, 0, 0);
                    }
                    break;
                case "get_savior":
                    if (temp["dress_id"] != null)
                    {
                        // Takes the first dress_mst row with ref 0; a dress id with no such row
                        // makes the [0] index throw.
                        temp["dress_mst"] = GameManager.GetSql("dress_mst", "dress_id = " + temp["dress_id"] + " and ref = 0", null, 0, 0)[0];
                    }
                    break;
                // Matches saviors by savior_id, or by unit_id when the record has no savior_id.
                case "get_savior_dictionary":
                    if (temp["savior_id"] != null)
                    {
                        temp["get_savior"] = GameManager.GetSql("get_savior", "savior_id = " + temp["savior_id"], null, 0, 0);
                    }
                    else
                    {
                        temp["get_savior"] = GameManager.GetSql("get_savior", "unit_id = " + temp["unit_id"], null, 0, 0);
                    }
                    break;
            }

			rht.Add (temp);
		}
		return rht;
	}

	/// <summary>
	/// Returns only the plain columns of each row, _id, ref and the index columns, without
	/// decrypting data.
	/// </summary>
	public static List<Hashtable> GetSqlIndexes(string table, string where = null, string order = null, int offset = 0, int limit = 0) {
		List<Hashtable> rht = new List<Hashtable> ();
		string pkey;
		DataTable dt = GetSqlCommon(out pkey,table,where, order, offset, limit);
		if (dt == null) {
			return rht;
		}
		foreach (DataRow row in dt.Rows) {
			Hashtable temp = new Hashtable ();

			foreach(string key in row.Keys) {
				if( !(key.Equals ("data")) ) {
					temp [key] = row [key];
				}
			}
			rht.Add (temp);
		}
		return rht;
	}

    private static DataTable GetSqlCommon(out string pkey, string table, string where, string order, int offset, int limit)
    {
        // Builds the query from its parts: where and order are appended verbatim, so order must
        // include its own "order by". An offset without a limit caps the result at 10000 rows.
        // Example: offset 20 and limit 10 give " limit 20,10"; offset 0 and limit 5 give " limit
        // 5".
        string script = "select * from " + table;
	
        if (where != null) {
            script += " where " + where;
		}
	
        if (order != null) {
            script += " " + order;
		}
	
        if (offset != 0) {
            if( limit != 0 ) {
                script += " limit " + offset + "," + limit;
            } else {
                script += " limit " + offset + ",10000";
            }
        }else if( limit != 0 ){
            script += " limit " + limit;
		}
	
		DataTable dt = null;
		
		string tablename = table;
		// Master tables are keyed in mstkey without the _mst suffix, so area_mst looks up "area".
		if (tablename.EndsWith ("_mst")) {
			tablename = table.Substring (0,table.Length - 4);
		}
        print("savior GetSqlCommon:" + script);
		// Names in phpkey are user tables, otherwise a known master name is a master table, and
		// anything else throws.
		if (GameManager.phpkey.ContainsKey(table)) {
			pkey = GameManager.phpkey [table];
            if (GameManager.userdb != null)
            {
                try
                {
                    dt = GameManager.userdb.ExecuteQuery(script);
                }
                catch (Exception ee)
                {
                    string emsg = ee.ToString();
                    Debug.Log("<color=red>" + emsg + "</color>");
                    // A failed user query reopens the database and leaves dt null, so the caller
                    // sees no rows.
                    GameManager.userdb = null;
                    GameManager.userdb = new SqliteDatabase(GameManager.userdbpath);
                }
            }
		} else if (GameManager.mstkey.ContainsKey(tablename)) {
			pkey = GameManager.mstkey [tablename];
            if (GameManager.masterdb != null)
            {
                dt = GameManager.masterdb.ExecuteQuery(script);
            }
        }else{
            throw new System.Exception("不正なテーブル名です");
        }
		return dt;
	}

	/// <summary>
	/// Fetches in pages of up to ten rows through GetSql and copies only the requested keys. The
	/// loop ends when a page comes back short or the limit is used up; limit 25 reads 10, 10, then
	/// 5 rows, and limit 0 means up to 10000. select is split on commas without trimming, so names
	/// must not carry spaces.
	/// </summary>
	public static List<Hashtable> GetSelectSql(string table, string select, string where = null, string order = null, int offset = 0, int limit = 0) {
		string[] selects = select.Split(',');
		List<Hashtable> rht = new List<Hashtable> ();
		
		int maxlimit = 10;
		if(limit == 0) {
			limit = 10000;
		}
		int resultcount = 0;
		do {
			if(limit < maxlimit) {
				maxlimit = limit;
			}
			List<Hashtable> got = GetSql (table, where, order, offset, maxlimit);
			
			foreach (Hashtable item in got) {
				
				Hashtable temp = new Hashtable ();
				foreach(string vals in selects) {
					temp [vals] = item [vals];
				}
				
				rht.Add (temp);
			}
			resultcount = got.Count;
			offset += resultcount;
			limit -= resultcount;
		} while (resultcount == maxlimit && limit > 0);
		
		return rht;
	}
	
	/// <summary>
	/// Counts matching rows; with an offset or limit it counts within that window through a
	/// subquery, where limit -1 means no limit in SQLite. Example: offset 5 with no limit gives
	/// select count(*) from (select * from t limit -1 offset 5). Returns the first column of the
	/// first row, or 0 when there is no row.
	/// </summary>
	public static int GetCountSql(string table, string where = null, int offset = 0, int limit = 0) {
		
		string script = "select count(*) from " + table;
		
		if (where != null) {
			script += " where " + where;
		}
		
		if (offset != 0 || limit != 0) {
			script = "select count(*) from (select * from " + table + (where != null ? " where " + where : string.Empty) + " limit " + (limit != 0 ? limit : -1) + " offset " + offset + ")";
		}
		
		DataTable dt;
		if (GameManager.phpkey.ContainsKey(table)) {
            dt = GameManager.userdb.ExecuteQuery(script);
		} else if (GameManager.mstkey.ContainsKey(table.EndsWith("_mst") ? table.Substring(0, table.Length - 4) : table)) {
            dt = GameManager.masterdb.ExecuteQuery(script);
        }else{
			throw new Exception("不正なテーブル名です");
		}
		
		foreach(DataRow row in dt.Rows) {
			foreach(string key in row.Keys) {
				return (int)(row [key]);
			}
			break;
		}
		return 0;
	}
	
	/// <summary>
	/// Display name for a reward: type 2 item, 3 mix material, 4 awake material and 6 accessory
	/// come from their master tables; 7 and 8 are fixed gold and diamond labels; any other type, or
	/// an id with no row, gives an empty string.
	/// </summary>
	public static string getDataName(int data_type,int data_id){
		string name = string.Empty;
		List<Hashtable> ls = null;
		switch(data_type){
		 	case 2:	//item
				ls = GameManager.GetSql("item_mst","item_id = " + data_id);
				if(ls != null && ls.Count > 0){
			     	name = (string)ls[0]["item_name"];
			     	Debug.Log ("getDataName:item_mst:item_name:" + name);
				}
			 	break;
			case 3:	//swepon_mst
				ls = GameManager.GetSql("mix_material_mst","mix_material_id = " + data_id);
				if(ls != null && ls.Count > 0){
			     	name = (string)ls[0]["mix_material_name"];
			     	Debug.Log ("getDataName:mix_material_mst:mix_material_name:" + name);
				}
			 	break;
			case 4:	//costume
				ls = GameManager.GetSql("awake_material_mst","awake_material_id = " + data_id);
				if(ls != null && ls.Count > 0){
			     	name = (string)ls[0]["awake_material_name"];
			     	Debug.Log ("getDataName:awake_material_mst:awake_material_name:" + name);
				}
			 	break;
			case 6:	//アクセサリー
				ls = GameManager.GetSql("accessory_mst","accessory_id = " + data_id);
				if(ls != null && ls.Count > 0){
			     	name = (string)ls[0]["accessory_name"];
			     	Debug.Log ("getDataName:accessory_mst:accessory_name:" + name);
				}
			 	break;
			case 7:	//ゴールド
				name = "ゴールド";
				Debug.Log ("getDataName:" + name);
			 	break;
			case 8:	//ダイヤ
				name = "ダイヤ";
				Debug.Log ("getDataName:" + name);
			 	break;
		}
		return name;
	}
	
	/// <summary>
	/// Icon path for a reward, numbered from data_id - 1 with zero padding, so type 2 with id 5
	/// ends in 004.png. Every path has an extension, so GetSprite reads it from datapath; unknown
	/// types give null. Types 5 and 9 have icons here but no name in getDataName.
	/// </summary>
	public static Sprite GetDataIcon(int data_type,int data_id){
		string str = null;
		switch(data_type){
		 	case 2:	//item
				str = string.Format("image/icon/item/ic04000099{0:D3}.png",data_id - 1);
			 	break;
			case 3:	//swepon_mst
				str = string.Format("image/icon/unit/00/ic010000999{0:D2}.png",data_id - 1);
			 	break;
			case 4:	//costume
				str = string.Format("image/icon/item/ic040000994{0:D2}.png",data_id - 1);
			 	break;
			case 5:	//weapon
				str = string.Format("image/icon/item/ic040000993{0:D2}.png",data_id - 1);
			 	break;
			case 6:	//アクセサリー
				str = string.Format("image/icon/acce/ic05000099{0:D3}.png",data_id - 1);
			 	break;
			case 7:	//ゴールド
				str = "image/icon/item/ic04000099900.png";
			 	break;
			case 8:	//ダイヤ
				str = "image/icon/item/ic04000099901.png";
			 	break;
			case 9:	//チケット
				str = "image/icon/item/ic04000099015.png";
			 	break;
			default:
			 	return null;
		 }
		return GetSprite(str);
	}
	
	/// <summary>
	/// Debug helper: logs every key of every row of a GetSql result as name[row][key]=value.
	/// </summary>
	public static void ShowSql(string table, string where = null){
		List<Hashtable> result = GameManager.GetSql(table,where);
		ShowList (result,table);
	}
	public static void ShowList(List<Hashtable> lh,string name = ""){
		if (lh != null) {
			for (int ih = 0; ih < lh.Count; ih++) {
				Hashtable h = lh [ih] ;
				foreach (string key in h.Keys ) {
					Debug.Log (name + "[" + ih + "][" + key + "]=" + h [key]);
				}
			}
		}
	}	
	
	/// <summary>
	/// Like GetSql but with a caller-chosen select list and no joins. When a row has a non-null
	/// data column it is decrypted into the result first; every other returned column is then
	/// copied over it, so a column value replaces a JSON field of the same name.
	/// </summary>
	public static List<Hashtable> SimpleSqlSelect(string table, string select, string where = null, string order = null, int offset = 0, int limit = 0) {

        List<Hashtable> rht = new List<Hashtable>();

		string script = string.Empty;
		
		script += "select " + select ;
		script += " from " + table;
		
        if (where != null) {
            script += " where " + where;
		}
		
        if (order != null) {
            script += " " + order;
		}
	
        if (offset != 0) {
            if( limit != 0 ) {
                script += " limit " + offset + "," + limit;
            } else {
                script += " limit " + offset + ",10000";
            }
        }else if( limit != 0 ){
            script += " limit " + limit;
		}
	
		DataTable dt = null;		
		
		string tablename = table;
		if (tablename.EndsWith ("_mst")) {
			tablename = table.Substring (0,table.Length - 4);
		}
        print("savior GetSqlCommon:" + script);

		string pkey = string.Empty;
		if (GameManager.phpkey.ContainsKey(table)) {
			pkey = GameManager.phpkey [table];
            if (GameManager.userdb != null) {
                try
                {
                    dt = GameManager.userdb.ExecuteQuery(script);
                }
                catch (Exception ee)
                {
                    string emsg = ee.ToString();
                    Debug.Log("<color=red>" + emsg + "</color>");
                    GameManager.userdb = null;
                    GameManager.userdb = new SqliteDatabase(GameManager.userdbpath);
                }
            }
		} else if (GameManager.mstkey.ContainsKey(tablename)) {
			pkey = GameManager.mstkey [tablename];
            if (GameManager.masterdb != null)
            {
                dt = GameManager.masterdb.ExecuteQuery(script);
            }
        }else{
            throw new System.Exception("不正なテーブル名です");
        }
		
		if (dt == null) {
			return rht;
		}
		foreach (DataRow row in dt.Rows) {
			Hashtable temp = new Hashtable();
			if( row["data"] != null ){
				temp = Json.Decode(GameManager.responseDecrypt((string)row["data"], pkey, GameManager.mstkey["mst"]));
	            temp["_id"] = row["_id"];
	            temp["ref"] = row["ref"];
			}
			
			foreach (string key in row.Keys) {
				if (key == "data") {
					continue;
				}
				
				temp[key] = row[key];
			}
			
			rht.Add (temp);
		}
		
		return rht;
	}
}
