/*
 * Static helpers, mostly for reading values out of text descriptors such as Key=value pairs and
 * parenthesised lists. The Read functions take iStart by reference and leave it just past what
 * they read, so calls can be chained along one string. Each ParseKey function finds the first
 * occurrence of Key from iStart, hands the position just after it to a Read function, and returns
 * false, leaving Value untouched, when Key is absent. ParseToken, ParseFloat and ParseInt filter
 * characters after Key instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tools {
	// Return Touch Device Check
	public static bool IsTouchDevice() {
		return true;
	}

	public static int IndexOfChild(Transform Child, Transform Parent = null){
		// Returns the child index under Parent, which defaults to Child's own parent, or -1 when
		// Child is not a direct child.
		if (Parent == null) Parent = Child.parent;
		for (int i=0, imax=Parent.childCount; i<imax; ++i)
			if(Parent.GetChild(i) == Child)
				return i;
		return -1;
	}

	// Gets the next token from Descriptor starting at iStart
	public static string GetNextToken(string Descriptor, ref int iStart)
	{
		string delimiters = " ,=("; // List of delimiters
		int StrLen = Descriptor.Length;
		
		// Skip delimiters
		while ((iStart < StrLen) && (delimiters.IndexOf(Descriptor[iStart]) >= 0))
			iStart+=1;
		
		// Done?
		if (iStart >= StrLen)
			return "";
		
		// Handle closing parenthesis
		if (Descriptor[iStart] == ')')
			return ")";
		
		// A ')' is returned without advancing iStart, so the caller must step past it; a character
		// outside Allowed yields an empty token and also leaves iStart in place.
		string Allowed = "0123456789._abcdefghijklmnopqrstuvwxyzwABCDEFGHIJKLMNOPQRSTUVWXYZW";
		string Token = "";
		while ((iStart < StrLen) && (Allowed.IndexOf(Descriptor[iStart]) >= 0)) {
			Token += Descriptor[iStart];
			iStart+=1;
		}
		
		return Token;
	}

	private static string Digits = "0123456789";
	public static int ReadInt(string Desc, ref int iStart){
		int StrLen = Desc.Length;
		// Non-digits are skipped first, so the sign comes from the character just before the first
		// digit: "x=-12," read from 0 gives 12, sees '-', and returns -12 with iStart left on ','.
		while ((iStart < StrLen) && (Digits.IndexOf (Desc [iStart]) < 0))
			iStart += 1;
		int Sign = 1;
		if (iStart > 0 && Desc [iStart - 1] == '-')
			Sign = -1;
		int Value = 0;
		int Digit = 0;
		
		while ((iStart < StrLen) && (Digit = Digits.IndexOf(Desc[iStart]))>=0){
			Value = Value * 10 + Digit;
			
			iStart+=1;
		}

		return Value * Sign;
	}

	public static float ReadFloat(string Desc, ref int iStart){
		int StrLen = Desc.Length;
		while ((iStart < StrLen) && (Digits.IndexOf (Desc [iStart]) < 0))
			iStart += 1;
		
		int Sign = 1;
		if (iStart > 0 && Desc [iStart - 1] == '-')
			Sign = -1;

		float Value = 0;
		int Digit = 0;
		
		while ((iStart < StrLen) && (Digit = Digits.IndexOf(Desc[iStart]))>=0){
			Value = Value * 10 + Digit;
			
			iStart+=1;
		}
		
		// Fraction digits are added at 0.1, 0.01 and so on: "3.25" gives 3 + 0.2 + 0.05.
		if (iStart < StrLen && Desc[iStart] == '.'){
			iStart+=1;
			float Fraction = .1f;
			while ((iStart < StrLen) && (Digit = Digits.IndexOf(Desc[iStart]))>=0){
				Value += Digit * Fraction;
			
				Fraction/=10;
				
				iStart+=1;
			}
		}
		
		return Value * Sign;
	}

	public static string ReadString(string Desc, ref int iStart, string Separator){
		int StrLen = Desc.Length;

		// Leading separators are skipped, then the text up to the next separator is returned with
		// iStart left on it: "=Bob,x" with "=,()" gives "Bob" and stops at ','.
		while ((iStart < StrLen) && (Separator.IndexOf (Desc [iStart]) >= 0))
			iStart += 1;

		int iEnd = iStart;
		while (iEnd < StrLen && Separator.IndexOf (Desc [iEnd]) < 0) iEnd++;
		string S = Desc.Substring (iStart, iEnd - iStart);
		iStart = iEnd;
		return S;
	}

	public static bool ParseKey_Int(string Desc, string Key, ref int Value, int iStart = 0){
		int iCurrent = Desc.IndexOf (Key, iStart);
		if (iCurrent < 0) return false;
		iCurrent += Key.Length;
		// ReadInt skips non-digits, so the number may follow the key after any text; with no digit
		// at all, Value becomes 0 and true is still returned.
		Value = ReadInt (Desc, ref iCurrent);
		return true;
	}

	public static bool ParseKey_Float(string Desc, string Key, ref float Value, int iStart = 0){
		int iCurrent = Desc.IndexOf (Key, iStart);
		if (iCurrent < 0) return false;
		iCurrent += Key.Length;
		Value = ReadFloat (Desc, ref iCurrent);
		return true;
	}

	public static bool ParseKey_String(string Desc, string Key, ref string Value, int iStart = 0, string Separators ="=,()"){
		int iCurrent = Desc.IndexOf (Key, iStart);
		if (iCurrent < 0) return false;
		iCurrent += Key.Length;
		Value = ReadString (Desc, ref iCurrent, Separators);
		return true;
	}

	public static bool ParseKey_Bool(string Desc, string Key, ref bool Value, int iStart = 0){
		string V = string.Empty;
		ParseKey_String (Desc, Key, ref V, iStart);
		// Only the exact text True sets true; the result reports whether any text followed Key.
		Value = V == "True";
		return !string.IsNullOrEmpty (V);
	}

	public static bool ParseKey_IntArray(string Desc, string Key, ref int[] Value, int iStart = 0){
		int iCurrent = Desc.IndexOf (Key, iStart);
		if (iCurrent < 0) return false;
		iCurrent += Key.Length;

		List<int> List = new List<int>();
		
		int StrLen = Desc.Length;
		// Each ReadInt first skips non-digits, so "K(1,2,3)" with Key K reads 1, 2 and 3 and stops
		// when the last number ends on ')'.
		while (iCurrent < StrLen &&  Desc [iCurrent] != ')') {
			List.Add( ReadInt (Desc, ref iCurrent));
		}
		Value = List.ToArray ();
		return true;
	}

	public static bool ParseKey_FloatArray(string Desc, string Key, ref float[] Value, int iStart = 0){
		int iCurrent = Desc.IndexOf (Key, iStart);
		if (iCurrent < 0) return false;
		iCurrent += Key.Length;
		
		List<float> List = new List<float>();
		
		int StrLen = Desc.Length;
		while (iCurrent < StrLen &&  Desc [iCurrent] != ')') {
			List.Add( ReadFloat (Desc, ref iCurrent));
		}
		Value = List.ToArray ();
		return true;
	}

	public static bool ParseKey_StringArray(string Desc, string Key, ref string[] Value, int iStart = 0, string Separator ="=,()'"){
		int iCurrent = Desc.IndexOf (Key, iStart);
		if (iCurrent < 0) return false;
		iCurrent += Key.Length;
		
		List<string> List = new List<string>();
		
		int StrLen = Desc.Length;
		while (iCurrent < StrLen &&  Desc [iCurrent] != ')') {
			string R = ReadString(Desc, ref iCurrent, Separator);
			if (R == ")") break;
			List.Add( R );
			// Steps past a closing quote, so a ')' after it ends the list.
			while (iCurrent < StrLen && Desc [iCurrent] == '\'') iCurrent++;
		}
		Value = List.ToArray ();
		return true;
	}

	public static string ReadSection(string Desc, int iStart = 0){
		int StrLen = Desc.Length;
		while (iStart < StrLen && Desc[iStart] != '(') iStart++;
		int Level = 0;
		int iCurrent = iStart;
		// Level counts nesting, so the match is the parenthesis that closes the first '(' found:
		// "a(b(c)d)e" gives "b(c)d", and no '(' gives an empty string.
		for(; iCurrent < StrLen; iCurrent++){
			if(Desc[iCurrent] == '(') Level++; else if(Desc[iCurrent] == ')') Level--;
			if(Level <= 0) break;
		}
		if (iCurrent <= iStart) return string.Empty;
		return Desc.Substring(iStart+1, iCurrent-iStart-1);
	}

	public static string ParseKey_Section(string Desc, string Key, int iStart = 0){
		iStart = Desc.IndexOf (Key, iStart);
		if (iStart < 0) return string.Empty;
		return ReadSection (Desc, iStart);
	}
	
	// Returns the token following Key on SettingsDesc or an empty string if not found
	public static string ParseToken( string SettingsDesc, string Key, string Separator = null, string Include = null) {
		int iIndex = SettingsDesc.IndexOf( Key);
		if (iIndex < 0) return string.Empty;
		// The extra 1 skips one character after Key, such as '='.
		iIndex += Key.Length + 1;
		int iLen = SettingsDesc.Length;

		bool ZeroSeparator = string.IsNullOrEmpty (Separator);
		bool ZeroInclude = string.IsNullOrEmpty (Include);
		int iEnd = iIndex;
		// Characters are taken while none is in Separator and each is in Include; an empty
		// Separator or Include drops that test.
		while (iEnd < iLen && (ZeroSeparator || Separator.IndexOf(SettingsDesc[iEnd]) < 0) 
		                   && (ZeroInclude || Include.IndexOf(SettingsDesc[iEnd]) >= 0)) iEnd++;
		return SettingsDesc.Substring (iIndex, iEnd - iIndex);
	}
	
	// Not implemented: always returns an empty string
	public static string ParseString( string SettingsDesc, string Key, int StartingAt = 0) {
		Debug.Log ("Unimplemented parsing func");
		return string.Empty;
	}
	// Returns the number following Key on SettingsDesc or 0 if not found
	public static float ParseFloat( string SettingsDesc, string Key) {
		// For "speed=1.5}" with Key speed the token is "1.5"; any token TryParse rejects,
		// including an empty one, gives 0.
		string Token = ParseToken(SettingsDesc, Key, "{}", "0123456789.");
		float Val;
		if (!float.TryParse(Token, out Val)) Val = 0;
		return Val;
	}
	// Returns the number following Key on SettingsDesc or 0 if not found
	public static int ParseInt( string SettingsDesc, string Key) {
		// Only digits are taken, so "n=12.5" yields 12.
		string Token = ParseToken(SettingsDesc, Key, ".{}", Digits);
		int Val;
		if (!int.TryParse(Token, out Val)) Val = 0;
		return Val;
	}
}
