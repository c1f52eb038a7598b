public class TutorMessageListFR : TutorMessageList
{

	public TutorMessageListFR()
	{
	}

	protected override void BuildTutorMessageList()
	{
		// Each slot index is the message id; both arrays must stay tutorMessageCnt long and in the
		// same order, or a text plays with another entry's clip.
		tutorMessageList = new string[TutorMessageList.tutorMessageCnt];
		// Entries 0 and 2 carry the same text but are separate slots with different clips (msg23
		// and msg45), so the index is what keeps them apart.
		tutorMessageList[0] = "Tire le frein à main avec la touche \'H\'";
		tutorMessageList[1] = "Tu es entré en collision avec un autre  véhicule!";
		tutorMessageList[2] = "Tire le frein à main avec la touche \'H\'";
		tutorMessageList[3] = "Réduit ta vitesse";
		tutorMessageList[4] = "Attention, freine!";
		tutorMessageList[5] = "Veille à la priorité dans le giratoire!";
		tutorMessageList[6] = "Attention, passage interdit!";
		tutorMessageList[7] = "Avec la touche \'P\' passe en mode “Parcage”";
		tutorMessageList[8] = "Le feu était rouge!";
		tutorMessageList[9] = "Arrête le clignotant droit (touche \'Alt\')";
		tutorMessageList[10] = "Attention, adapte ta vitesse s\'il te plaît!";
		tutorMessageList[11] = "Eteins le moteur avec la touche \'S\'";
		// The last slot is blank; its clip list below holds one empty name to match.
		tutorMessageList[12] = "Avec la touche \'P\' passe en mode “Parcage”";
		tutorMessageList[13] = "Félicictations, tu t’es très bien débrouilé. Nous nous  reverrons à la prochaine simulation!";
		tutorMessageList[14] = "Arrête le clignotant droit (touche \'Alt\')";
		tutorMessageList[15] = "Eteins le moteur avec la touche \'S\'";
		tutorMessageList[16] = "Bien, maintenant on peut continuer. A la prochaine intersection nous tournons à gauche. Toujours derrière le tramway. Attention aux priorités!";
		tutorMessageList[17] = "A la prochaine intersection nous tournon à droite.";
		tutorMessageList[18] = "On continue jusqu’au feu, puis à droite.";
		tutorMessageList[19] = "Au Feu nous tournerons à nouveau à droite. N’oublie pas tes rétroviseurs et les regards sur les côtes s’il te plait!";
		tutorMessageList[20] = "Le tranway s’arrête. Souviens-toi qu’il faut toujours   garden une distance de sécurité de 2 mètres derrière le tramway même lorsqu’il est à l’arrêt.";
		tutorMessageList[21] = "Nous prendrons à droite à la prochaine intersection.  Oh, voilà un tramway.";
		tutorMessageList[22] = "Le tramway s’arrête à nouveau. Cette fois près d’u îlot  De ce fait tu as le droit de le dépasser lentement. Fais attention aux passages pour piétons. Les piétons  sont prioritaires.";
		tutorMessageList[23] = "Tout droit sur le giratoire. N’oublie pas que tu dois  mettre le clignoteur en sortant. Pour entrer dans un  geratoire tu n’as pas besoin de l’indiquer. Ici non plus   n’oublie pas le regard dans le rétroviseur!";
		tutorMessageList[24] = "Très bien! Maintenant nous nous rendons de noveau sur le parking.";
		tutorMessageList[25] = "C’est chouette de t’avoir de nouveau de la pertie. Alors on dénarre. Je pense que tu te rappelles de tout ce qui est à faire avant le dénarrage. Lorsque tu seras prêt tu pourras t’engager sur la route.";
		tutorMessageList[26] = "Bien. A la prochaine intersection de nouveau à droite.";
		tutorMessageList[27] = string.Empty;
	}

	protected override void BuildSoundMsgPartNameListList()
	{
		// A jagged array: each entry lists the clip names played in sequence for that message,
		// e.g. entry 22 has five parts, msg07a to msg07e.
		soundMsgPartNameListList = new string[TutorMessageList.tutorMessageCnt][];
		// Index here must match the text index in BuildTutorMessageList.
		soundMsgPartNameListList[0] = new string[1]
		{
			"msg23"
		};
		soundMsgPartNameListList[1] = new string[1]
		{
			"msg48"
		};
		soundMsgPartNameListList[2] = new string[1]
		{
			"msg45"
		};
		soundMsgPartNameListList[3] = new string[1]
		{
			"msg49"
		};
		soundMsgPartNameListList[4] = new string[1]
		{
			"msg47"
		};
		soundMsgPartNameListList[5] = new string[1]
		{
			"msg55"
		};
		soundMsgPartNameListList[6] = new string[1]
		{
			"msg50"
		};
		// Entries 7 and 12 share the clip msg21, and 9 and 14 share RIGHTBLINKEROFF, matching
		// their repeated texts.
		soundMsgPartNameListList[7] = new string[1]
		{
			"msg21"
		};
		soundMsgPartNameListList[8] = new string[1]
		{
			"msg46"
		};
		soundMsgPartNameListList[9] = new string[1]
		{
			"RIGHTBLINKEROFF"
		};
		soundMsgPartNameListList[10] = new string[1]
		{
			"msg51"
		};
		soundMsgPartNameListList[11] = new string[1]
		{
			"msg44"
		};
		soundMsgPartNameListList[12] = new string[1]
		{
			"msg21"
		};
		soundMsgPartNameListList[13] = new string[1]
		{
			"msg26"
		};
		soundMsgPartNameListList[14] = new string[1]
		{
			"RIGHTBLINKEROFF"
		};
		soundMsgPartNameListList[15] = new string[1]
		{
			"msg22"
		};
		soundMsgPartNameListList[16] = new string[4]
		{
			"msg06a",
			"msg06b",
			"msg06c",
			"msg06d"
		};
		soundMsgPartNameListList[17] = new string[1]
		{
			"msg08a"
		};
		soundMsgPartNameListList[18] = new string[1]
		{
			"msg10"
		};
		soundMsgPartNameListList[19] = new string[2]
		{
			"msg03a",
			"msg03b"
		};
		soundMsgPartNameListList[20] = new string[3]
		{
			"msg05a",
			"msg05b",
			"msg05c"
		};
		soundMsgPartNameListList[21] = new string[2]
		{
			"msg04a",
			"msg04b"
		};
		soundMsgPartNameListList[22] = new string[5]
		{
			"msg07a",
			"msg07b",
			"msg07c",
			"msg07d",
			"msg07e"
		};
		soundMsgPartNameListList[23] = new string[4]
		{
			"msg09a",
			"msg09b",
			"msg09c",
			"msg09d"
		};
		// Only one part here, while the Italian list plays msg11a and msg11b for the same entry.
		soundMsgPartNameListList[24] = new string[1]
		{
			"msg11a"
		};
		// msg02 is appended to the msg01 parts, so two clip groups play for this one greeting
		// text.
		soundMsgPartNameListList[25] = new string[4]
		{
			"msg01a",
			"msg01b",
			"msg01c",
			"msg02"
		};
		soundMsgPartNameListList[26] = new string[2]
		{
			"msg08b",
			"msg08c"
		};
		// Kept as a one-element array holding an empty name rather than null, in line with the
		// blank text above.
		soundMsgPartNameListList[27] = new string[1]
		{
			string.Empty
		};
	}
}
