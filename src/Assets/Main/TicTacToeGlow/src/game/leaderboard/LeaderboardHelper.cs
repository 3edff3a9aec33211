/*
 * Generates bot opponents for the leaderboard and decides when the player's leaderboard starts and
 * advances. Bot names are drawn at random from one shared static pool, and each drawn name is
 * removed from it for the rest of the app's run. ProcessLeadearboard reads and writes the
 * GameModel singleton. On the first qualifying online call it switches the leaderboard on. Each
 * later online call copies experience into the player's score and advances it. Achievement ids and
 * leagues are mapped both ways by two matching switches.
 */
using LeaderboardScreen = Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.TicTacToeGlow.src.game.leaderboard {
	public static class LeaderboardHelper {

		/// <summary>
		/// Comma-separated source for the bot name pool. The split keeps spaces and punctuation
		/// inside entries, and a few names appear twice, so the same name can still be handed out
		/// twice.
		/// </summary>
		private const string USERNAMES = "Tryndamereee,Endless Grizzly,Angry bear,Black jaguar,BEST GAME EVER!!,hot dog,White Gorilla,Sk3leton,Ultra troll,Pinky demon,Sk1ller,Martin,SuperBanana,Cr3azy MAN,ABBY,Braxadaros,Westwooder,valver,Rocker,Diabol_RTS,Cypirian,Jozef Bolimigel,I am BOSS,Cicina,Cuketa,MASTER,LordGrizWorld,Mephisto,KloBaSa,MiziSK,Boto,Gejmerqo,Evelyn,Ian,Enoras,Kerthias,Zumba De Lucco,Kitty,Terminator,Yuri,Potkolenky,GaBkO,Seno,Diablo,POOPS SKIN,Fasak,Grichard,Bubbla,BO636,Johny,Scorpion,SubZero,KingLeoric,Barbarian,Mamooth MK2,Hungry Snake,Chicken Honey,Needless Rat,Harmony Bandit,Strange DollStony,Chinchilla,Moose Beauty,Bad Joey,Mellow Deer,Baboon Mini,Green Seal,Kiddie Crunchy,Springbok Grim,Doctor Prisoner,The Mustang,Der Eagle,Gutsy Prisoner,Squirrel Itchy,Der Swallow,Lion Loose,Tough King,Colonel Lion,Doc Baron,Boy Mistress,Rusty Donkey,General Seal,Gipsy,Elmmat,Chaynt,Emrusk,Keloldo,Tebur,Darpack,Ghacha,Kalange,Gardrao,Cerelm,Umlina,Inegest,Tairili,Cergan,Qualang,Iseld,Burane,Droton,Nysbel,Honbeli,Perxon,Angash,Mabur,Enthale,Raktkel,Issrenth,Ightada,Warjgar,Aughkim,Enendo,Ermust,Tonil,Uskban,Nyhini,Deloph,Kinmild,Oughoc,Esseldi,Teage,Urnug,Anyq,Iaryn,Crapol,Cheyen,Sulccer,Taiss,Bohin,Hinkold,Nysque,Urnus,Saon,Zoar,Ryndos,Ormxser,Tinord,Chagar,Imther,Angha,Kinic,Therardy,Nust,Queysam,Irfald,Vesny,Untet,Rilok,Rache,Verenn,Myer,Inexis,Thad,Kelathi,Ormard,Kitas,Kalsnys,Tuenth,Eldmosy,Mosurr,Dentiay,Chamoro,Nysock,Cergar,Undal,Belcsay,Ranbel,Rothyk,Kaldyn,Lyebton,Dynust,Inees,Cerad,Imusk,Samnust,Vornard,Ismos,Issul,Veess,Yuryn,Perin,Quaim,Etosh,Chamath,Mosentha,Queim,Emryni,Arrbur,Skeluf,Issel,Schiss,Kalkali,Esstqua,Nalfend,Emadi,Honoso,Sersam,Tuskel,Rodosh,Ashir,Nion,Klork,Mok,Wunkwipe,Gum,Fumgult,Ghuntcheese,Gomph,Hoogpob,Clumph,Mulf,Clookbroog,Grumb,Fogbug,Puzz,Bog,Joltbruzz,Glelch,Thumph,Bumboog,Dooz,Nomphwimp,Pum,Gorkgrork,Bultung,Wolph,Doof,Pulfomph,Boof,Fog,Florkbolt,Blumphooz,Bumork,Duckkunk,Fumunt,Gholtfrunph,Wunb,Funt,Ponk,Poob,Brob,Felch,Borm,Munkunk,Glumb,Gokulf,Dumpin,Klub,Pomphnumb,Woronjolt,Gluckolph,Dogwook,Doobguck,Dook,Froronuzz,Funphead,Ghoofub,Fogub,Fluntgoof,Thidiotub,Bultfrolph,Fulf,Frormankle,Jobdook,Guntsnark,Molphkoob,Dub,Kluckdork,Guck,Boronwipe,Foog,Bongface,Ghultmeat,Huckbone,Bungmuck,Clonguzz,Boron,Bokhump,Dob,Nult,Fumgunph,Flolt,Dumpdunt,Moob,Clidiot,Bogklorm,Joobkuzz,Joofonk,Holphumb,Frongtwit,Ghoogdug,Ghoron,Korg,Kelchunb,Kooporon,Poof,Clelch,Gokbung,Dunphult,Florgorg,Muckwunk,Klook,Numbthump,Bult,Bungolph,Golph,Flug,Blomphblumph,Mulf,Book,Clum,Boltuzz,Clobgrung,Gump,Honkoo,Gump,Ghunb,Puzzbump,Munbpolt,Ghok,Hon'inga,Eng'ato,Os'bur,Issok't,Oneil'i,Augh'issu,Ild'usk,Os'iso,D'mosan,Orog'd,Ardoq'm,Tasaih'v,H'umild,An'nal,Os'old,Tor'orm,Chayf'b,Ser'et'op,A'echim,Ild'elda,Yeroegh'th,Dyn'is,Os'per,Rayien'e,Estiam'a,Skel'per,Wor'kal'er,An'aldi,On'ormy,Mos'ar'ak,Dynik'e,Kal'rayo,Wh'worund,Ran'ald'arr,Sm'keldyn,Draiq'i,Inain'p,Ver'kin,Z'turwar,Cha'taso,Tinich'o,Delirt'r,E'garsul,Ad'ton'unn,Nys'ori,Is'bur,Hinoes't,Os'say'eynt,Isiet'y,Sch'isvor,Ir'tia,Eniel'o,En'que'is,O'queeld,Im'ena,Endoz'll,Ler'orm'arr,Tan'shy'aynt,Pol'eng,Per'del,F'asrad,Ormird't,Anaick'a,Und'pol'aic,Honoult'r,Ny'umu,War'ough,Ang'ald'aet,J'sayusk,Om'enge,Usk'roda,Ardoit'e,Kaliel'nn,E'garenth,Echiec's,Anoert'st,Ny'cha,Hat'tine,Rad'tin'eit,J'rayen,Tin'bure,Z'umem,Engayd'k,Y'tiaden,U'rodque,Zh'enad,O'dyncha,Cha'tor,Im'cer,Tas'angu,Ildor'a,Str'garrod,Sn'esspol,Pol'orm,Tas'tin'yr,Rodeast'y,Lyeeup'i,C'vorban,Ing'vor,Ll'rakold,Hon'kime,Br'serum,Adierd'll,Wor'dra,Qua'ath,Dan'ther'eld,Ser'kima,Theraid'nd,I'rilum,Ll'garryn,E'kinkin,Rod'garo,Cha'ril,Tas'ban,Ild'agee,Im'end'ounn,Nal'ril,Umayld'o,Cheeil'n,Pol-tai'gayrt,Spnyuiy,Ooeeydrsht,Aeea,H-ight'oe,J'say'quaec,Oioialrtdm,Vltkroieau,Llbph,Qssq,Lsrph,Kaun'as-a,Iaeeoeyphchrrph,Lchrrsh,Thllvluoui,Rttdl,Trtlnt,Iuiaoo,Iaooeaenpssr,Eueaie,Y-ess-e,Nsltltuioeey,Eiaieau,Ooi,Lem'on'u,R'tai-elt,Wmdn,Ayouaee,Ouoieyphlld,Ale'tas-eeh,Ayaue,Sgpdeuiei,Eyaeiarcfn,Eeuay,Ldll,Uieieie,Euieaistgls,Rtghndrdouo,Ton'age-o,Ieeiaiee,Nngnn,Bur-shy-uic,Slkd,Dnrtkuioo,Lnnwk,Oeiae,Auyeaui,Ooeae,Ooiooea,Aeaieia,B-gar-peg,Aeuaooldzkn,Phsszgueeu,Lldknyu,Euiea,Sdtd,Ouaeioidltmm,Ghtrweeuiee,Aiaeuldsrr,Rrsndsaioiay,Ess-ad-ein,Eoeuoihldckn,Kphchpeaeau,Iououo,Ooiaiarsslm,Rtrrg,Rtntghg,S-cer-ey,Cuh-dan'jau,Eaiuooshskch,Cknnstaeo,Uiyee,Eaeiaulmndlt,Roth'tur-iq,Rltpnn,Cntllieei,Let-ess-au,Lkcrtoeiu,Euaooi,Rrdthn,Aiaeai,Mwllstaeeae,Eieaei,Keart-age'ois,Krrcklteoiy,Ler'et'si,Yoeoainmthgh,Lye'kal'foo,Aoiaeikdwf,Shdshrraioo,Yooay,Vncseuaeu,Ndplnd,Nnqsdeeay,V'lor-pierr,Rsscthaiey,Oieou,Bzhdaieeai,Aeirrndghd,Csphd,Eyiai,Wlsckeyoee,Dkly,Oouieey,Ooeeuau,Tord-roth'au,Eaouie,Aioae,Sbhshiae,R-em-muil,Yaey,Gtfst,Ndshneaouei,Trrknniaea,Oeoouy,Ylshlduiauia,Yllch,Dar-mor-ei,Nnldtss,Kinuv-dyn,Jiemage-tin,Nal-nyine,Cha-orm,Old-bur,Kin-inaor,Usk-samina,Ild-emtin,Elmet-ril,Achek-tin,Im-age,Sixit-end,Eng-ineel,Chreicsay-gha,Ryn-bansul,Whybale-on,Tur-ath,Hegem-ran,Oughurn-tur,Burach-pol,Ad-asend,Ar-kalid,Ack-enild,Tan-del,Steystor-mos,Del-usteld,Brouraw-tur,Delurt-en,Ust-angest,Sam-yer,Omuc-ris,Ther-ar,Joopash-tia,Skelylt-tur,Ess-lye,Achult-ad,Or-garund,Mopsul-per,Yer-nyhat,Quauch-bel,Lyedra-elm,Beluch-del,Finight-ang,Omque-den,Pol-ough,Teirenth-ser,Kel-rothut,Tan-queaph,Eld-waress,Dra-tin,Ack-it,Leren-eld,Bleipyer-ild,Ash-imosh,Ina-dra,Roth-tia,Verrad-os,Seyrcer-rad,Ale-on,Nyusk-ris,At-shygar,Enack-ban,Gar-issuc,Ustech-end,Nykim-im,Orim-elm,Mosid-orm,Stothon-kin,Ny-ranyt,Mor-tin,Ton-rodip,Os-kelem,Dan-ine,Kalal-ild,Ing-toneq,Anew-ild,Undit-say,Smianqua-ban,Eng-qua,Eng-tanil,Streuben-end,Burur-bel,Ummor-tan,Ran-turenn,Ech-urnant,Walny-war,Ackad-as,Hat-usknal,Hin-honing,Pol-it,Aw-kal,Polec-nal,Nopech-en,Serem-kim,Atiw-enth,Kin-beldan,Nusmos-ale,Denad-ath,Kinor-skel,Moedit-ina,Aughwor-er,Del-seril,Ton-belor,Sinir-war,Engar-kel,Kal-inewor,Ing-kal,Ackald-ard,Sheetend-bel,Ghaen-ess,Perek-mor,Vaeheld-ris,Shousom-gar,Ess-woryn,Seeltur-che,Tanoss-cha,Eng-ian,Lor-hin,Asheg-ess";

		/// <summary>
		/// Shared, mutable pool built once by the static constructor. Names are removed as they are
		/// drawn or excluded and are never put back, so the pool only shrinks.
		/// </summary>
		private static readonly List<string> m_usernames;

		static LeaderboardHelper() {
			m_usernames = USERNAMES.Split(',').ToList();
		}

		/// <summary>
		/// Builds numberOfPlayers independent bots, and each bot consumes one pool name. Zero or a
		/// negative count returns an empty list. Asking for more bots than names remain makes a
		/// draw throw once the pool is empty.
		/// </summary>
		public static List<LeaderboardScreen.PlayerScoreVO> CreateRandomPlayers(int numberOfPlayers, int minScore, int maxScore) {
			var list = new List<LeaderboardScreen.PlayerScoreVO>();
			for (int i = 0; i < numberOfPlayers; i++) {
				var player = CreatePlayer(minScore, maxScore);
				list.Add(player);
			}
			return list;
		}

		/// <summary>
		/// Same as the overload above, then renames any bot whose name is in excludeUsernames.
		/// Names are drawn before the exclusions are applied, so an excluded name can first be
		/// picked and then replaced.
		/// </summary>
		public static List<LeaderboardScreen.PlayerScoreVO> CreateRandomPlayers(int numberOfPlayers, int minScore, int maxScore, List<string> excludeUsernames) {
			var list = new List<LeaderboardScreen.PlayerScoreVO>();
			for (int i = 0; i < numberOfPlayers; i++) {
				var player = CreatePlayer(minScore, maxScore);
				list.Add(player);
			}

			// Repeats until no bot carries an excluded name, fixing the first match on each pass.
			// GetUsername(excludeUsernames) strips excluded names from the pool before drawing, so
			// a replacement is never excluded and each pass clears one match. Only _Username is
			// replaced; _Id keeps the name the bot was created with.
			while (list.FirstOrDefault(x => excludeUsernames.Contains(x._Username)) != null) {
				var user = list.FirstOrDefault(x => excludeUsernames.Contains(x._Username));
				if (user != null)
					user._Username = GetUsername(excludeUsernames);
			}
			return list;
		}

		public static LeaderboardScreen.PlayerScoreVO CreatePlayer(int minScore, int maxScore) {
			string username = GetUsername();
			LeaderboardScreen.PlayerScoreVO singlePlayer = new LeaderboardScreen.PlayerScoreVO();
			singlePlayer._Username = username;
			singlePlayer._Id = $"Bot {username}";
			// UnityEngine's integer Random.Range excludes the upper bound. For example, minScore
			// 10 and maxScore 20 give 10 to 19, and equal bounds give exactly minScore.
			singlePlayer._Score = UnityEngine.Random.Range(minScore, maxScore);
			return singlePlayer;
		}

		/// <summary>
		/// Like CreatePlayer(minScore, maxScore), except that excluded names are first removed from
		/// the shared pool for good. They therefore also stay out of later plain draws.
		/// </summary>
		public static LeaderboardScreen.PlayerScoreVO CreatePlayer(IEnumerable<string> excludeUsernames, int minScore, int maxScore) {
			string username = GetUsername(excludeUsernames.ToList());
			LeaderboardScreen.PlayerScoreVO singlePlayer = new LeaderboardScreen.PlayerScoreVO();
			singlePlayer._Username = username;
			singlePlayer._Id = $"Bot {username}";
			singlePlayer._Score = UnityEngine.Random.Range(minScore, maxScore);
			return singlePlayer;
		}

		/// <summary>
		/// Returns true only when an already active leaderboard reports from AdvancePlayer that the
		/// player advanced. Offline calls, the activation call and calls before the player
		/// qualifies all return false.
		/// </summary>
		public static bool ProcessLeadearboard() {
			if (InternetChecker.Instance.IsInternetAvailable) {
				if (GameModel.Instance._GameState._LeaderboardActive) {
					// The player's leaderboard score is overwritten with total experience, not
					// added to, before AdvancePlayer runs. The leaderboard is saved afterwards so
					// the result persists.
					GameModel.Instance._LeaderboardState._Player._Score = GameModel.Instance._GameState.Experience;
					bool advance = GameModel.Instance._LeaderboardState.AdvancePlayer();
					GameModel.Instance.SaveLeaderboard();
					return advance;
				}

				// The first qualifying call switches the leaderboard on, requests onboarding,
				// starts the league timer and saves the game state. Advancing begins only on the
				// next call.
				if (HasLeaderboradScore()) {
					GameModel.Instance._GameState._LeaderboardActive = true;
					GameModel.Instance._GameState._TriggerLeaderboardOnBoarding = true;
					TimeManager.Instance.CreateTimer(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY, LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_VALUE);
					GameModel.Instance.Save();
				}
			}
			return false;
		}

		/// <summary>
		/// Qualifies when campaign plus custom single-player wins reach 8, or when experience
		/// reaches 30. For example, 5 campaign and 3 custom wins qualify with any experience, while
		/// 7 wins also need experience of at least 30.
		/// </summary>
		public static bool HasLeaderboradScore() {
			var wins = GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins + GameModel.Instance._GameState._Statistics._CustomSingleplayerWins;
			return wins >= 8 || GameModel.Instance._GameState.Experience >= 30;
		}

		public static string GetUsername(List<string> excludeUsernames) {
			if (excludeUsernames.Any()) {
				// Excluded names are deleted from the shared pool itself, not just skipped, so
				// later draws by either overload never return them.
				m_usernames.RemoveAll(excludeUsernames.Contains);
			}
			// Picks a uniform index from 0 to Count-1 and removes that entry so it is not handed
			// out again. With an empty pool, Range returns 0 and the index lookup throws
			// ArgumentOutOfRangeException.
			var id = UnityEngine.Random.Range(0, m_usernames.Count);
			var username = m_usernames[id];
			m_usernames.RemoveAt(id);
			return username;
		}

		/// <summary>
		/// Same draw as the overload above but without exclusions; the drawn name is still consumed
		/// from the pool.
		/// </summary>
		public static string GetUsername() {
			var id = UnityEngine.Random.Range(0, m_usernames.Count);
			var username = m_usernames[id];
			m_usernames.RemoveAt(id);
			return username;
		}

		/// <summary>
		/// Unlocks the league's achievement at most once. An item whose Value is already nonzero is
		/// left alone, so reaching the same league again neither notifies nor saves. If no
		/// achievement has the mapped id, nothing happens.
		/// </summary>
		public static void ProcessLeagueAchievements(LeaderboardLeague league) {
			var item = GameModel.Instance._GameState._Statistics._Achievments.FirstOrDefault(x => x.Id == GetLeaderboarAchivmentId(league));
			if (item != null && item.Value == 0) {
				item.Value = 1;
				item.Unlocked = true;
				IndependentPopupHandler._Instance.TriggerAchievementNotification(item);
				GameModel.Instance.Save();
			}
		}

		/// <summary>
		/// Maps the five leagues to achievement ids 9 to 13, and any other league, such as
		/// NotSpecified, gives 0. GetLeaderboarAchievmentLeague is its inverse, so Gold maps to 11
		/// and 11 maps back to Gold; both switches must be changed together.
		/// </summary>
		public static int GetLeaderboarAchivmentId(LeaderboardLeague league) {
			switch (league) {
				case LeaderboardLeague.Bronze :
					return 9;
				case LeaderboardLeague.Silver:
					return 10;
				case LeaderboardLeague.Gold:
					return 11;
				case LeaderboardLeague.Platinum:
					return 12;
				case LeaderboardLeague.Diamond:
					return 13;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Inverse of GetLeaderboarAchivmentId; any id outside 9 to 13, including 0, gives
		/// NotSpecified.
		/// </summary>
		public static LeaderboardLeague GetLeaderboarAchievmentLeague(int id) {
			switch (id) {
				case 9:
					return LeaderboardLeague.Bronze;
				case 10:
					return LeaderboardLeague.Silver;
				case 11:
					return LeaderboardLeague.Gold;
				case 12:
					return LeaderboardLeague.Platinum;
				case 13:
					return LeaderboardLeague.Diamond;
				default:
					return LeaderboardLeague.NotSpecified;
			}
		}
	}
}
