/*
 * Runs a four-column switch puzzle. On start it flips each column's switches at random, marks each
 * column high or low, and gives each a random power value. Whenever a switch toggles, it calls
 * RecalculateLevels through the static hackManagerObj, which sets each column's target from the
 * share of its switches that are on. Update then eases each shown value toward its target and
 * colours the text by whether it is below, at or above 100.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HackBoxManager : MonoBehaviour {

	static public GameObject hackManagerObj;
	
	public List<GameObject> columnA;
	public List<GameObject> columnB;
	public List<GameObject> columnC;
	public List<GameObject> columnD;

	public float APower;
	public float BPower;
	public float CPower;
	public float DPower;
	
	public float AInitPower;
	public float BInitPower;
	public float CInitPower;
	public float DInitPower;
	
	public float APowerLerp;
	public float BPowerLerp;
	public float CPowerLerp;
	public float DPowerLerp;
	
	
	private int ASwitchesInitOn;
	private int BSwitchesInitOn;
	private int CSwitchesInitOn;
	private int DSwitchesInitOn;
	
	private int ASwitchesOn;
	private int BSwitchesOn;
	private int CSwitchesOn;
	private int DSwitchesOn;
	
	
	
	public bool AThreatTypeHigh;
	public bool BThreatTypeHigh;
	public bool CThreatTypeHigh;
	public bool DThreatTypeHigh;
	
	public exSpriteFont columnAText;
	public exSpriteFont columnBText;
	public exSpriteFont columnCText;
	public exSpriteFont columnDText;
	
	public Color lowColor;
	public Color highColor;
	public Color safeColor;
	
	
	private bool setupComplete;
	
	private float timeLerp;
	
	
	private float highMax = 190;
	private float lowMin = 5;
	
	
	public void  Start (){
		// This must be set before SetupSwitches, because each ToggleSwitch that SetupSwitches
		// triggers sends RecalculateLevels here. Those calls return early while setupComplete is
		// still false.
		hackManagerObj = gameObject;
		SetupSwitches();
		
		SetupPowerLevels();
		
		CountSwitches();
		
		ASwitchesInitOn = ASwitchesOn;
		BSwitchesInitOn = BSwitchesOn;
		CSwitchesInitOn = CSwitchesOn; 
		DSwitchesInitOn = ASwitchesOn;
		
		
		setupComplete = true;
		
		// Targets start equal to the current power so Update holds still. The RecalculateLevels
		// call below then replaces them with switch-based targets, and the display animates there
		// from the random starting power.
		APowerLerp = APower;
		BPowerLerp = BPower;
		CPowerLerp = CPower;
		DPowerLerp = DPower;
		
		RecalculateLevels();
	}
	
	
	/// <summary>
	/// Each switch is toggled with even odds. A column is high when more than half its switches end
	/// up on, or when exactly half are on and a further coin flip says so. Half uses integer
	/// division: with 5 switches Count / 2 is 2, so 2 on is a coin flip and 3 on is high.
	/// </summary>
	public void  SetupSwitches (){
	
	int numOfSwitchOn = 0;
	foreach(GameObject A in columnA){
		
		if(Random.Range(0,2) != 0){
			A.SendMessage("ToggleSwitch");
			numOfSwitchOn = numOfSwitchOn + 1;
			}
		}
	
	
	if(numOfSwitchOn == (columnA.Count / 2) && Random.Range(0,2) != 0) AThreatTypeHigh = true;
	else if(numOfSwitchOn > (columnA.Count / 2)) AThreatTypeHigh = true;
	else AThreatTypeHigh = false;
	numOfSwitchOn = 0; //Reset to count again for next column
	
	//Second column
	foreach(GameObject B in columnB){
		if(Random.Range(0,2) != 0){
			B.SendMessage("ToggleSwitch");
			numOfSwitchOn = numOfSwitchOn + 1;
			}
		}
	if(numOfSwitchOn == (columnB.Count / 2) && Random.Range(0,2) != 0) BThreatTypeHigh = true;
	else if(numOfSwitchOn > (columnB.Count / 2)) BThreatTypeHigh = true;
	else BThreatTypeHigh = false;
	numOfSwitchOn = 0; //Reset to count again for next column
	
	
	//third column
	foreach(GameObject C in columnC){
		if(Random.Range(0,2) != 0){
			C.SendMessage("ToggleSwitch");
			numOfSwitchOn = numOfSwitchOn + 1;
			}
		}
		
	if(numOfSwitchOn == (columnC.Count / 2) && Random.Range(0,2) != 0) CThreatTypeHigh = true;
	else if(numOfSwitchOn > (columnC.Count / 2)) CThreatTypeHigh = true;
	else CThreatTypeHigh = false;
	numOfSwitchOn = 0; //Reset to count again for next column
	
	
	//fourth column
	foreach(GameObject D in columnD){
		if(Random.Range(0,2) != 0){
			D.SendMessage("ToggleSwitch");
			numOfSwitchOn = numOfSwitchOn + 1;
			}
		}
	if(numOfSwitchOn == (columnD.Count / 2) && Random.Range(0,2) != 0) DThreatTypeHigh = true;
	else if(numOfSwitchOn > (columnD.Count / 2)) DThreatTypeHigh = true;
	else DThreatTypeHigh = false;
	
	}
	
	
	public void  SetupPowerLevels (){
		
			APower = GeneratePowerLevel(AThreatTypeHigh);
			BPower = GeneratePowerLevel(BThreatTypeHigh);
			CPower = GeneratePowerLevel(CThreatTypeHigh);
			DPower = GeneratePowerLevel(DThreatTypeHigh);
			
			AInitPower = APower;
			BInitPower = BPower;
			CInitPower = CPower;
			DInitPower = DPower;
			
			columnAText.text = APower.ToString();
			columnBText.text = BPower.ToString();
			columnCText.text = CPower.ToString();
			columnDText.text = DPower.ToString();
			
			UpdatePowerColors();
	}
	
	/// <summary>
	/// High columns draw from 100 to 190 and low columns from 0 to 70, rounded to one decimal. For
	/// example, 123.456 becomes 1234.56, rounds to 1235 and gives 123.5.
	/// </summary>
	public float  GeneratePowerLevel ( bool powerThreatHigh ){
		float returnValue;
		if(powerThreatHigh) returnValue = Random.Range(100.0f, 190.0f);
		else returnValue = Random.Range(0.0f, 70.0f);
		
		returnValue = Mathf.Round(returnValue * 10.0f)/10.0f;
		
		return returnValue;
	}
	
	/// <summary>
	/// Only exactly 100 gets safeColor; below 100 is lowColor and above is highColor.
	/// </summary>
	public void  UpdatePowerColors (){
		
			if(APower == 100) columnAText.topColor = safeColor;
			else if(APower < 100) columnAText.topColor = lowColor;
			else columnAText.topColor = highColor;
			
			if(BPower == 100) columnBText.topColor = safeColor;
			else if(BPower < 100) columnBText.topColor = lowColor;
			else columnBText.topColor = highColor;
			
			if(CPower == 100) columnCText.topColor = safeColor;
			else if(CPower < 100) columnCText.topColor = lowColor;
			else columnCText.topColor = highColor;
			
			if(DPower == 100) columnDText.topColor = safeColor;
			else if(DPower < 100) columnDText.topColor = lowColor;
			else columnDText.topColor = highColor;
	}
	
	
	/// <summary>
	/// For each column, counts the switches whose switchedLeft is false, the state one toggle
	/// leaves from the default. Every object in a column needs a HackBoxCircuitSwitch component.
	/// </summary>
	public void  CountSwitches (){
	
		HackBoxCircuitSwitch tempSwitch = null;
		int numSwitchesOn = 0;
		foreach(GameObject A in columnA){
			tempSwitch = A.GetComponent<HackBoxCircuitSwitch>();
			if(!tempSwitch.switchedLeft) numSwitchesOn++;
		}
		
		int numSwitchesOnB = 0;
		foreach(GameObject B in columnB){
			tempSwitch = B.GetComponent<HackBoxCircuitSwitch>();
			if(!tempSwitch.switchedLeft) numSwitchesOnB++;
		}
		
		int numSwitchesOnC = 0;
		foreach(GameObject C in columnC){
			tempSwitch = C.GetComponent<HackBoxCircuitSwitch>();
			if(!tempSwitch.switchedLeft) numSwitchesOnC++;
		}
		
		int numSwitchesOnD = 0;
		foreach(GameObject D in columnD){
			tempSwitch = D.GetComponent<HackBoxCircuitSwitch>();
			if(!tempSwitch.switchedLeft) numSwitchesOnD++;
		}
		
		ASwitchesOn = numSwitchesOn;
		BSwitchesOn = numSwitchesOnB;
		CSwitchesOn = numSwitchesOnC;
		DSwitchesOn = numSwitchesOnD;
	}
	
	public void  RecalculateLevels (){
		
		if(!setupComplete) return;
		
		CountSwitches();
		
		// The share of switches on sets the target. A high column runs from 100 with none on to
		// highMax 190 with all on; a low column runs from lowMin 5 to 100. With 3 of 4 on, high
		// gives 100 + 0.75 * 90 = 167.5 and low gives 5 + 0.75 * 95 = 76.25. So the target is 100
		// when a high column has every switch off or a low column has every switch on.
		if(AThreatTypeHigh) APowerLerp = Mathf.Lerp(100.0f, highMax, (((float)ASwitchesOn)/(columnA.Count)) + 0);
		else APowerLerp = Mathf.Lerp(lowMin, 100.0f, (((float)ASwitchesOn)/(columnA.Count)) + 0);
		
		if(BThreatTypeHigh) BPowerLerp = Mathf.Lerp(100.0f, highMax, (((float)BSwitchesOn)/(columnB.Count)) + 0);
		else BPowerLerp = Mathf.Lerp(lowMin, 100.0f, (((float)BSwitchesOn)/(columnB.Count)) + 0);
		
		if(CThreatTypeHigh) CPowerLerp = Mathf.Lerp(100.0f, highMax, (((float)CSwitchesOn)/(columnC.Count)) + 0);
		else CPowerLerp = Mathf.Lerp(lowMin, 100.0f, (((float)CSwitchesOn)/(columnC.Count)) + 0);
		
		if(DThreatTypeHigh) DPowerLerp = Mathf.Lerp(100.0f, highMax, (((float)DSwitchesOn)/(columnD.Count)) + 0);
		else DPowerLerp = Mathf.Lerp(lowMin, 100.0f, (((float)DSwitchesOn)/(columnD.Count)) + 0);
		
		// This restarts the easing clock that Update reads.
		timeLerp = Time.time;
	}
	
	public void  Update (){
		// t is the seconds since the last recalculation, clamped by Mathf.Lerp to 0 to 1. Each
		// frame starts from the value already moved, so the display closes in fast and lands on
		// the target once a second has passed.
		APower = Mathf.Lerp(APower, APowerLerp, (Time.time - timeLerp));
		BPower = Mathf.Lerp(BPower, BPowerLerp, (Time.time - timeLerp));
		CPower = Mathf.Lerp(CPower, CPowerLerp, (Time.time - timeLerp));
		DPower = Mathf.Lerp(DPower, DPowerLerp, (Time.time - timeLerp));
		
		
		// Shown values are rounded to one decimal, the same way as GeneratePowerLevel.
		columnAText.text = (Mathf.Round(APower * 10.0f)/10.0f).ToString();
		columnBText.text = (Mathf.Round(BPower * 10.0f)/10.0f).ToString();
		columnCText.text = (Mathf.Round(CPower * 10.0f)/10.0f).ToString();
		columnDText.text = (Mathf.Round(DPower * 10.0f)/10.0f).ToString();
		
		UpdatePowerColors();
	}
}
