public class TutorMessageListIT : TutorMessageList
{

	public TutorMessageListIT()
	{
	}

	protected override void BuildTutorMessageList()
	{
		// Same slot layout as the French list; index i here and in BuildSoundMsgPartNameListList
		// refer to the same message.
		tutorMessageList = new string[TutorMessageList.tutorMessageCnt];
		// Entries 0 and 2 have the same text but keep their own clips.
		tutorMessageList[0] = "Con Il tasto \'H\' tira il freno a mano.";
		tutorMessageList[1] = "Ti sei scontrato con un altro veicolo!";
		tutorMessageList[2] = "Con il tasto \'H\' tira il freno a mano.";
		tutorMessageList[3] = "Riduci la velocita!";
		tutorMessageList[4] = "Attenzione, frena!";
		tutorMessageList[5] = "Osserva la precedenza nella rotonda!";
		tutorMessageList[6] = "Attenzione, divieto di circolazione!";
		tutorMessageList[7] = "Con il tasto \'P\' parcheggia.";
		tutorMessageList[8] = "Il semaforo era rosso!";
		tutorMessageList[9] = "Disinserisci il lampeggiatore destro!";
		tutorMessageList[10] = "Fai attenzione, adegua la velocita!";
		tutorMessageList[11] = "Con il tasto \'S\' spegni il motore.";
		tutorMessageList[12] = "Con il tasto \'P\' parcheggia.";
		tutorMessageList[13] = "Congratulazioni! Sei stato proprio bravo anche questa  volta! Ci rivediamo alla prossima simulazione!";
		tutorMessageList[14] = "Disinserisci il lampeggiatore destro!";
		tutorMessageList[15] = "Con il tasto \'S\' spegni il motore.";
		tutorMessageList[16] = "Ora puoi continuare. Al prossimo incrocio vai a sinistra. Rimani sempre dietro il tram. Attenzione alla precedenza! ";
		tutorMessageList[17] = "Al prossimo incrocio andiamo a destra.";
		tutorMessageList[18] = "Ora continua fino al semaforo e poi vai a destra.";
		tutorMessageList[19] = "Dopo il semaforo giriamo di nuovo a destra. Ricordati di guardare nel finestrino e  negli specchietti retrovisori!";
		tutorMessageList[20] = "Il tram si ferma. Lo sai che se stai dietro una tram devi  osservare sempre una distanza di almeno 2 m; anche quando  si ferma.";
		tutorMessageList[21] = "Al prossimo incrocio svoltiamo a destra. Oh, ecco che arriva un tram.";
		tutorMessageList[22] = "Il tram si ferma di nuovo, questa volta vicino ad una  banchina. Ora puoi sorpassarlo lentamente. Osserva le  strisce pedonali; i pedoni hanno sempre la precedenza. ";
		tutorMessageList[23] = "Continua diritto oltre la rotonda. Sai che devi inserire  il lampeggiatore di direzione quando esci dalla rotonda.  Quando entri, invece, non devi segnalarlo. Anche qui non  devi dimenticarti di guardare nello specchietto!";
		tutorMessageList[24] = "Molto bene! Adesso torniamo al posteggio.";
		tutorMessageList[25] = "Ciao, che bello rivederti. Allora possiamo partire. Di sicuro saprai ancora quello che bisogna fare prima di partire. Quando sei pronto puoi immetterti nella circolazione.";
		tutorMessageList[26] = "Benissimo. Al prossimo incrocio svolta ancora a destra.";
		// The last slot is blank, paired with a single empty clip name.
		tutorMessageList[27] = string.Empty;
	}

	protected override void BuildSoundMsgPartNameListList()
	{
		// Each entry lists the clip parts played in order for the message of the same index.
		soundMsgPartNameListList = new string[TutorMessageList.tutorMessageCnt][];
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
		// Entries 7 and 12 use msg43 here, where the French list uses msg21 for the same slots.
		soundMsgPartNameListList[7] = new string[1]
		{
			"msg43"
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
			"msg43"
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
		// Two parts here, while the French list has only msg11a for this slot.
		soundMsgPartNameListList[24] = new string[2]
		{
			"msg11a",
			"msg11b"
		};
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
		// A one-element array with an empty name keeps this entry non-null.
		soundMsgPartNameListList[27] = new string[1]
		{
			string.Empty
		};
	}
}
