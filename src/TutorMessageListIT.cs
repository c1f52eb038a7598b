/// <summary>
/// Supplies the Italian tutor content in the same two enum-indexed tables as the French list:
/// display text per message and the ordered clip names played for it. Clip names follow the French
/// list apart from the two park messages and MSGN_SIM2_BEFOREPARKING. Slots not assigned here stay
/// null.
/// </summary>
public class TutorMessageListIT : TutorMessageList
{

	/// <summary>
	/// The base class does all construction; this body is empty.
	/// </summary>
	public TutorMessageListIT()
	{
	}

	protected override void BuildTutorMessageList()
	{
		// Any TutorMessage whose int value reaches tutorMessageCnt would throw on assignment
		// below.
		tutorMessageList = new string[TutorMessageList.tutorMessageCnt];
		// MSGN_APPLYHANDBREAK and MSGN_E_APPLYHANDBREAK have the same text but keep their own clips.
		tutorMessageList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = "Con Il tasto 'H' tira il freno a mano.";
		tutorMessageList[(int)TutorMessage.MSGN_E_ACCIDENT] = "Ti sei scontrato con un altro veicolo!";
		tutorMessageList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = "Con il tasto 'H' tira il freno a mano.";
		tutorMessageList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = "Riduci la velocita!";
		tutorMessageList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = "Attenzione, frena!";
		tutorMessageList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = "Osserva la precedenza nella rotonda!";
		tutorMessageList[(int)TutorMessage.MSGN_E_NOPASSAGE] = "Attenzione, divieto di circolazione!";
		tutorMessageList[(int)TutorMessage.MSGN_E_PARK] = "Con il tasto 'P' parcheggia.";
		tutorMessageList[(int)TutorMessage.E_REDLIGHT] = "Il semaforo era rosso!";
		// Unlike the French texts, the blinker messages here name no key.
		tutorMessageList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] = "Disinserisci il lampeggiatore destro!";
		tutorMessageList[(int)TutorMessage.MSGN_E_SPEEDING] = "Fai attenzione, adegua la velocita!";
		// MSGN_E_STOPENGINE and MSGN_STOPENGINE share this text but play msg44 and msg22.
		tutorMessageList[(int)TutorMessage.MSGN_E_STOPENGINE] = "Con il tasto 'S' spegni il motore.";
		// MSGN_PARK repeats the MSGN_E_PARK text exactly.
		tutorMessageList[(int)TutorMessage.MSGN_PARK] = "Con il tasto 'P' parcheggia.";
		tutorMessageList[(int)TutorMessage.MSGN_PARKPLATZ] = "Congratulazioni! Sei stato proprio bravo anche questa  volta! Ci rivediamo alla prossima simulazione!";
		tutorMessageList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = "Disinserisci il lampeggiatore destro!";
		tutorMessageList[(int)TutorMessage.MSGN_STOPENGINE] = "Con il tasto 'S' spegni il motore.";
		// Each MSGN_SIM2 text below pairs with a clip list of one to five parts.
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] = "Ora puoi continuare. Al prossimo incrocio vai a sinistra. Rimani sempre dietro il tram. Attenzione alla precedenza! ";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] = "Al prossimo incrocio andiamo a destra.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] = "Ora continua fino al semaforo e poi vai a destra.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] = "Dopo il semaforo giriamo di nuovo a destra. Ricordati di guardare nel finestrino e  negli specchietti retrovisori!";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] = "Il tram si ferma. Lo sai che se stai dietro una tram devi  osservare sempre una distanza di almeno 2 m; anche quando  si ferma.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] = "Al prossimo incrocio svoltiamo a destra. Oh, ecco che arriva un tram.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] = "Il tram si ferma di nuovo, questa volta vicino ad una  banchina. Ora puoi sorpassarlo lentamente. Osserva le  strisce pedonali; i pedoni hanno sempre la precedenza. ";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] = "Continua diritto oltre la rotonda. Sai che devi inserire  il lampeggiatore di direzione quando esci dalla rotonda.  Quando entri, invece, non devi segnalarlo. Anche qui non  devi dimenticarti di guardare nello specchietto!";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = "Molto bene! Adesso torniamo al posteggio.";
		// Played once by HelpScreenController when its help panel is first hidden.
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_GREETING] = "Ciao, che bello rivederti. Allora possiamo partire. Di sicuro saprai ancora quello che bisogna fare prima di partire. Quando sei pronto puoi immetterti nella circolazione.";
		tutorMessageList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = "Benissimo. Al prossimo incrocio svolta ancora a destra.";
		// NONE keeps an empty text, matching its one empty clip name below.
		tutorMessageList[(int)TutorMessage.NONE] = string.Empty;
	}

	protected override void BuildSoundMsgPartNameListList()
	{
		// Each entry lists the clip parts played in order for that message.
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
		// MSGN_E_PARK and MSGN_PARK use msg43 here, where the French list uses msg21.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_E_PARK] = new string[1]
		{
			"msg43"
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
		// Same clip name as MSGN_E_PARK.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_PARK] = new string[1]
		{
			"msg43"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_PARKPLATZ] = new string[1]
		{
			"msg26"
		};
		soundMsgPartNameListList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = new string[1]
		{
			"RIGHTBLINKEROFF"
		};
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
		// msg08a only; msg08b and msg08c go to MSGN_SIM2_TURNTOCIRCLE.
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
		// Two parts here, where the French list plays msg11a alone.
		soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = new string[2]
		{
			"msg11a",
			"msg11b"
		};
		// Three lettered msg01 parts, then msg02.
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
		// A one-element array with an empty name, so the NONE slot is never null.
		soundMsgPartNameListList[(int)TutorMessage.NONE] = new string[1]
		{
			string.Empty
		};
	}
}
