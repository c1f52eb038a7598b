/// <summary>
/// Supplies the French tutor content as two tables indexed by TutorMessage: the text shown for each
/// message and the ordered list of sound clip names played for it. Both arrays are sized by the
/// base class's tutorMessageCnt and filled slot by slot, so assignment order is irrelevant and any
/// message not listed here stays null. Most single-clip messages use msgNN names, the blinker
/// messages use RIGHTBLINKEROFF, and the route messages are split into lettered parts.
/// </summary>
public class TutorMessageListFR : TutorMessageList
{

	/// <summary>
	/// Adds nothing to construction beyond what the base class does.
	/// </summary>
	public TutorMessageListFR()
	{
	}

	protected override void BuildTutorMessageList()
	{
		// Every TutorMessage value, cast to int, must be below tutorMessageCnt or its assignment
		// throws.
		tutorMessageList = new string[TutorMessageList.tutorMessageCnt];
		// MSGN_APPLYHANDBREAK and MSGN_E_APPLYHANDBREAK carry the same text but are separate slots
		// with different clips (msg23 and msg45).
		tutorMessageList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = "Tire le frein à main avec la touche 'H'";
		tutorMessageList[(int)TutorMessage.MSGN_E_ACCIDENT] = "Tu es entré en collision avec un autre  véhicule!";
		tutorMessageList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = "Tire le frein à main avec la touche 'H'";
		tutorMessageList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = "Réduit ta vitesse";
		tutorMessageList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = "Attention, freine!";
		tutorMessageList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = "Veille à la priorité dans le giratoire!";
		tutorMessageList[(int)TutorMessage.MSGN_E_NOPASSAGE] = "Attention, passage interdit!";
		tutorMessageList[(int)TutorMessage.MSGN_E_PARK] = "Avec la touche 'P' passe en mode “Parcage”";
		// E_REDLIGHT has no MSGN_ prefix but fills its slot the same way as the others.
		tutorMessageList[(int)TutorMessage.E_REDLIGHT] = "Le feu était rouge!";
		// The French blinker texts name the 'Alt' key; the Italian ones name no key.
		tutorMessageList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] = "Arrête le clignotant droit (touche 'Alt')";
		tutorMessageList[(int)TutorMessage.MSGN_E_SPEEDING] = "Attention, adapte ta vitesse s'il te plaît!";
		tutorMessageList[(int)TutorMessage.MSGN_E_STOPENGINE] = "Eteins le moteur avec la touche 'S'";
		tutorMessageList[(int)TutorMessage.MSGN_PARK] = "Avec la touche 'P' passe en mode “Parcage”";
		tutorMessageList[(int)TutorMessage.MSGN_PARKPLATZ] = "Félicictations, tu t’es très bien débrouilé. Nous nous  reverrons à la prochaine simulation!";
		tutorMessageList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = "Arrête le clignotant droit (touche 'Alt')";
		tutorMessageList[(int)TutorMessage.MSGN_STOPENGINE] = "Eteins le moteur avec la touche 'S'";
		// Each MSGN_SIM2 text has a matching clip list in BuildSoundMsgPartNameListList, with
		// between one and five parts.
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] = "Bien, maintenant on peut continuer. A la prochaine intersection nous tournons à gauche. Toujours derrière le tramway. Attention aux priorités!";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] = "A la prochaine intersection nous tournon à droite.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] = "On continue jusqu’au feu, puis à droite.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] = "Au Feu nous tournerons à nouveau à droite. N’oublie pas tes rétroviseurs et les regards sur les côtes s’il te plait!";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] = "Le tranway s’arrête. Souviens-toi qu’il faut toujours   garden une distance de sécurité de 2 mètres derrière le tramway même lorsqu’il est à l’arrêt.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] = "Nous prendrons à droite à la prochaine intersection.  Oh, voilà un tramway.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] = "Le tramway s’arrête à nouveau. Cette fois près d’u îlot  De ce fait tu as le droit de le dépasser lentement. Fais attention aux passages pour piétons. Les piétons  sont prioritaires.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] = "Tout droit sur le giratoire. N’oublie pas que tu dois  mettre le clignoteur en sortant. Pour entrer dans un  geratoire tu n’as pas besoin de l’indiquer. Ici non plus   n’oublie pas le regard dans le rétroviseur!";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = "Très bien! Maintenant nous nous rendons de noveau sur le parking.";
		// HelpScreenController plays this message once, the first time its help panel is hidden.
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_GREETING] = "C’est chouette de t’avoir de nouveau de la pertie. Alors on dénarre. Je pense que tu te rappelles de tout ce qui est à faire avant le dénarrage. Lorsque tu seras prêt tu pourras t’engager sur la route.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = "Bien. A la prochaine intersection de nouveau à droite.";
		// NONE maps to an empty string rather than null.
		tutorMessageList[(int)TutorMessage.NONE] = string.Empty;
	}

	protected override void BuildSoundMsgPartNameListList()
	{
		// A jagged array: each entry lists the clip names played in sequence for that message,
		// e.g. MSGN_SIM2_BEFORE2NDSTOP has five parts, msg07a to msg07e.
		soundMsgPartNameListList = new string[TutorMessageList.tutorMessageCnt][];
		soundMsgPartNameListList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = new string[1]
		{
			"msg23"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_ACCIDENT] = new string[1]
		{
			"msg48"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = new string[1]
		{
			"msg45"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = new string[1]
		{
			"msg49"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = new string[1]
		{
			"msg47"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = new string[1]
		{
			"msg55"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_NOPASSAGE] = new string[1]
		{
			"msg50"
		};
		// MSGN_E_PARK and MSGN_PARK share the clip msg21, and MSGN_E_RIGHTBLINKEROFF and
		// MSGN_RIGHTBLINKEROFF share RIGHTBLINKEROFF, matching their repeated texts.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_PARK] = new string[1]
		{
			"msg21"
		};
		soundMsgPartNameListList[(int)TutorMessage.E_REDLIGHT] = new string[1]
		{
			"msg46"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] = new string[1]
		{
			"RIGHTBLINKEROFF"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_SPEEDING] = new string[1]
		{
			"msg51"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_STOPENGINE] = new string[1]
		{
			"msg44"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_PARK] = new string[1]
		{
			"msg21"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_PARKPLATZ] = new string[1]
		{
			"msg26"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = new string[1]
		{
			"RIGHTBLINKEROFF"
		};
		// MSGN_STOPENGINE uses msg22 while MSGN_E_STOPENGINE uses msg44, though both texts are the
		// same.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_STOPENGINE] = new string[1]
		{
			"msg22"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] = new string[4]
		{
			"msg06a",
			"msg06b",
			"msg06c",
			"msg06d"
		};
		// The msg08 group is split: msg08a here, msg08b and msg08c under MSGN_SIM2_TURNTOCIRCLE.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] = new string[1]
		{
			"msg08a"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] = new string[1]
		{
			"msg10"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] = new string[2]
		{
			"msg03a",
			"msg03b"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] = new string[3]
		{
			"msg05a",
			"msg05b",
			"msg05c"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] = new string[2]
		{
			"msg04a",
			"msg04b"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] = new string[5]
		{
			"msg07a",
			"msg07b",
			"msg07c",
			"msg07d",
			"msg07e"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] = new string[4]
		{
			"msg09a",
			"msg09b",
			"msg09c",
			"msg09d"
		};
		// Only msg11a here; the Italian list adds msg11b.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = new string[1]
		{
			"msg11a"
		};
		// The greeting chains the three msg01 parts with msg02.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_GREETING] = new string[4]
		{
			"msg01a",
			"msg01b",
			"msg01c",
			"msg02"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = new string[2]
		{
			"msg08b",
			"msg08c"
		};
		// NONE gets a one-element list holding an empty name, not an empty array, so its slot has
		// the same shape as every other.
		soundMsgPartNameListList[(int)TutorMessage.NONE] = new string[1]
		{
			string.Empty
		};
	}
}
