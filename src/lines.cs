/*
 * Gathers up to eighty Transform arrays, set in the inspector, into one ArrayList and exposes the
 * component through a static reference. In Awake each array from line1 to line80, in that order,
 * is skipped if it is empty. Otherwise the field is replaced by the array Utility.OrderLine
 * returns for it, and that same array is appended to line. Indices in line are packed: an empty
 * field leaves no gap, so a position in line matches a field number only when every earlier field
 * is non-empty. Code that reads Lines.lines_script or its list must run after Awake, since the
 * reference is null until then.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Attention: this script contains all the within important lists
/// </summary>
public class Lines : MonoBehaviour
{
	#region define
    /// <summary>
    /// Awake checks these fields in their numeric order, and that order decides where each
    /// non-empty array lands in line.
    /// </summary>
    public Transform[] line1;
    public Transform[] line2;
    public Transform[] line3;
    public Transform[] line4;
    public Transform[] line5;
    public Transform[] line6;
    public Transform[] line7;
    public Transform[] line8;
    public Transform[] line9;
    public Transform[] line10;

    /// <summary>
    /// An empty array among these shifts every later non-empty array one place lower in line.
    /// </summary>
    public Transform[] line11;
    public Transform[] line12;
    public Transform[] line13;
    public Transform[] line14;
    public Transform[] line15;
    public Transform[] line16;
    public Transform[] line17;
    public Transform[] line18;
    public Transform[] line19;
    public Transform[] line20;

    /// <summary>
    /// Fields in this group fill from index 20 upward only when all twenty earlier fields hold at
    /// least one Transform.
    /// </summary>
    public Transform[] line21;
    public Transform[] line22;
    public Transform[] line23;
    public Transform[] line24;
    public Transform[] line25;
    public Transform[] line26;
    public Transform[] line27;
    public Transform[] line28;
    public Transform[] line29;
    public Transform[] line30;

    public Transform[] line31;
    public Transform[] line32;
    public Transform[] line33;
    public Transform[] line34;
    public Transform[] line35;
    public Transform[] line36;
    public Transform[] line37;
    public Transform[] line38;
    public Transform[] line39;
    public Transform[] line40;

    public Transform[] line41;
    public Transform[] line42;
    public Transform[] line43;
    public Transform[] line44;
    public Transform[] line45;
    public Transform[] line46;
    public Transform[] line47;
    public Transform[] line48;
    public Transform[] line49;
    public Transform[] line50;

    public Transform[] line51;
    public Transform[] line52;
    public Transform[] line53;
    public Transform[] line54;
    public Transform[] line55;
    public Transform[] line56;
    public Transform[] line57;
    public Transform[] line58;
    public Transform[] line59;
    public Transform[] line60;

    public Transform[] line61;
    public Transform[] line62;
    public Transform[] line63;
    public Transform[] line64;
    public Transform[] line65;
    public Transform[] line66;
    public Transform[] line67;
    public Transform[] line68;
    public Transform[] line69;
    public Transform[] line70;

    public Transform[] line71;
    public Transform[] line72;
    public Transform[] line73;
    public Transform[] line74;
    public Transform[] line75;
    public Transform[] line76;
    public Transform[] line77;
    public Transform[] line78;
    public Transform[] line79;
    public Transform[] line80;

    /// <summary>
    /// Being an untyped ArrayList, it stores each array as object, so readers must cast each
    /// element back to Transform[] before indexing into it.
    /// </summary>
    public ArrayList line;

    /// <summary>
    /// Null until some Lines component runs Awake; a second component that wakes later overwrites
    /// it with itself.
    /// </summary>
    public static Lines lines_script = null;
	#endregion
	// Use this for initialization
	void Awake () 
	{
        // Set before the list is built, so during the rest of Awake the static reference already
        // points at an instance whose list is still filling.
        lines_script = this;

        // Starts empty and grows with each append, so the final Count equals the number of
        // non-empty fields, anywhere from 0 to 80.
        line = new ArrayList(0);

        // The Length check keeps an empty array out of both the ordering call and the list; with
        // line1 empty and line2 holding three points, line2 becomes line[0].
        if (line1.Length != 0)
        {
            // The field itself is reassigned, so after Awake line1 refers to whatever array
            // OrderLine returned rather than to the one given in the inspector.
            line1 = Utility.OrderLine(line1);
            // Appended after the reassignment, so this list element and line1 are the same array
            // object and a change through one is seen through the other.
            line.Add(line1);
        }

        if (line2.Length != 0)
        {
            line2 = Utility.OrderLine(line2);
            line.Add(line2);
        }

        if (line3.Length != 0)
        {
            line3 = Utility.OrderLine(line3);
            line.Add(line3);
        }

        if (line4.Length != 0)
        {
            line4 = Utility.OrderLine(line4);
            line.Add(line4);
        }

        if (line5.Length != 0)
        {
            line5 = Utility.OrderLine(line5);
            line.Add(line5);
        }

        if (line6.Length != 0)
        {
            line6 = Utility.OrderLine(line6);
            line.Add(line6);
        }

        if (line7.Length != 0)
        {
            line7 = Utility.OrderLine(line7);
            line.Add(line7);
        }

        if (line8.Length != 0)
        {
            line8 = Utility.OrderLine(line8);
            line.Add(line8);
        }

        if (line9.Length != 0)
        {
            line9 = Utility.OrderLine(line9);
            line.Add(line9);
        }

        if (line10.Length != 0)
        {
            line10 = Utility.OrderLine(line10);
            line.Add(line10);
        }

        // Example: if only line3 and line11 are non-empty, line3 is at index 0 and line11 at index
        // 1.
        if (line11.Length != 0)
        {
            line11 = Utility.OrderLine(line11);
            line.Add(line11);
        }

        if (line12.Length != 0)
        {
            line12 = Utility.OrderLine(line12);
            line.Add(line12);
        }

        if (line13.Length != 0)
        {
            line13 = Utility.OrderLine(line13);
            line.Add(line13);
        }

        if (line14.Length != 0)
        {
            line14 = Utility.OrderLine(line14);
            line.Add(line14);
        }

        if (line15.Length != 0)
        {
            line15 = Utility.OrderLine(line15);
            line.Add(line15);
        }

        if (line16.Length != 0)
        {
            line16 = Utility.OrderLine(line16);
            line.Add(line16);
        }

        if (line17.Length != 0)
        {
            line17 = Utility.OrderLine(line17);
            line.Add(line17);
        }

        if (line18.Length != 0)
        {
            line18 = Utility.OrderLine(line18);
            line.Add(line18);
        }

        if (line19.Length != 0)
        {
            line19 = Utility.OrderLine(line19);
            line.Add(line19);
        }

        if (line20.Length != 0)
        {
            line20 = Utility.OrderLine(line20);
            line.Add(line20);
        }

        // The index of a field in line is the count of non-empty fields before it; with line1 to
        // line20 all filled, line21 is at index 20.
        if (line21.Length != 0)
        {
            line21 = Utility.OrderLine(line21);
            line.Add(line21);
        }

        if (line22.Length != 0)
        {
            line22 = Utility.OrderLine(line22);
            line.Add(line22);
        }

        if (line23.Length != 0)
        {
            line23 = Utility.OrderLine(line23);
            line.Add(line23);
        }

        if (line24.Length != 0)
        {
            line24 = Utility.OrderLine(line24);
            line.Add(line24);
        }

        if (line25.Length != 0)
        {
            line25 = Utility.OrderLine(line25);
            line.Add(line25);
        }

        if (line26.Length != 0)
        {
            line26 = Utility.OrderLine(line26);
            line.Add(line26);
        }

        if (line27.Length != 0)
        {
            line27 = Utility.OrderLine(line27);
            line.Add(line27);
        }

        if (line28.Length != 0)
        {
            line28 = Utility.OrderLine(line28);
            line.Add(line28);
        }

        if (line29.Length != 0)
        {
            line29 = Utility.OrderLine(line29);
            line.Add(line29);
        }

        if (line30.Length != 0)
        {
            line30 = Utility.OrderLine(line30);
            line.Add(line30);
        }

        // If line5 and line17 were the only empty fields before it, line31 would sit at index 28,
        // thirty earlier fields minus two.
        if (line31.Length != 0)
        {
            line31 = Utility.OrderLine(line31);
            line.Add(line31);
        }

        if (line32.Length != 0)
        {
            line32 = Utility.OrderLine(line32);
            line.Add(line32);
        }

        if (line33.Length != 0)
        {
            line33 = Utility.OrderLine(line33);
            line.Add(line33);
        }

        if (line34.Length != 0)
        {
            line34 = Utility.OrderLine(line34);
            line.Add(line34);
        }

        if (line35.Length != 0)
        {
            line35 = Utility.OrderLine(line35);
            line.Add(line35);
        }

        if (line36.Length != 0)
        {
            line36 = Utility.OrderLine(line36);
            line.Add(line36);
        }

        if (line37.Length != 0)
        {
            line37 = Utility.OrderLine(line37);
            line.Add(line37);
        }

        if (line38.Length != 0)
        {
            line38 = Utility.OrderLine(line38);
            line.Add(line38);
        }

        if (line39.Length != 0)
        {
            line39 = Utility.OrderLine(line39);
            line.Add(line39);
        }

        if (line40.Length != 0)
        {
            line40 = Utility.OrderLine(line40);
            line.Add(line40);
        }

        // Each check stands alone, and a field numbered above this one never moves what has
        // already been appended.
        if (line41.Length != 0)
        {
            line41 = Utility.OrderLine(line41);
            line.Add(line41);
        }

        if (line42.Length != 0)
        {
            line42 = Utility.OrderLine(line42);
            line.Add(line42);
        }

        if (line43.Length != 0)
        {
            line43 = Utility.OrderLine(line43);
            line.Add(line43);
        }

        if (line44.Length != 0)
        {
            line44 = Utility.OrderLine(line44);
            line.Add(line44);
        }

        if (line45.Length != 0)
        {
            line45 = Utility.OrderLine(line45);
            line.Add(line45);
        }

        if (line46.Length != 0)
        {
            line46 = Utility.OrderLine(line46);
            line.Add(line46);
        }

        if (line47.Length != 0)
        {
            line47 = Utility.OrderLine(line47);
            line.Add(line47);
        }

        if (line48.Length != 0)
        {
            line48 = Utility.OrderLine(line48);
            line.Add(line48);
        }

        if (line49.Length != 0)
        {
            line49 = Utility.OrderLine(line49);
            line.Add(line49);
        }

        if (line50.Length != 0)
        {
            line50 = Utility.OrderLine(line50);
            line.Add(line50);
        }

        // Only empty fields numbered below line51 change its index; empty ones after it have no
        // effect on it.
        if (line51.Length != 0)
        {
            line51 = Utility.OrderLine(line51);
            line.Add(line51);
        }

        if (line52.Length != 0)
        {
            line52 = Utility.OrderLine(line52);
            line.Add(line52);
        }

        if (line53.Length != 0)
        {
            line53 = Utility.OrderLine(line53);
            line.Add(line53);
        }

        if (line54.Length != 0)
        {
            line54 = Utility.OrderLine(line54);
            line.Add(line54);
        }

        if (line55.Length != 0)
        {
            line55 = Utility.OrderLine(line55);
            line.Add(line55);
        }

        if (line56.Length != 0)
        {
            line56 = Utility.OrderLine(line56);
            line.Add(line56);
        }

        if (line57.Length != 0)
        {
            line57 = Utility.OrderLine(line57);
            line.Add(line57);
        }

        if (line58.Length != 0)
        {
            line58 = Utility.OrderLine(line58);
            line.Add(line58);
        }

        if (line59.Length != 0)
        {
            line59 = Utility.OrderLine(line59);
            line.Add(line59);
        }

        if (line60.Length != 0)
        {
            line60 = Utility.OrderLine(line60);
            line.Add(line60);
        }

        // Example: with line61 as the only non-empty field, the list ends with Count 1 and line61
        // at index 0.
        if (line61.Length != 0)
        {
            line61 = Utility.OrderLine(line61);
            line.Add(line61);
        }

        if (line62.Length != 0)
        {
            line62 = Utility.OrderLine(line62);
            line.Add(line62);
        }

        if (line63.Length != 0)
        {
            line63 = Utility.OrderLine(line63);
            line.Add(line63);
        }

        if (line64.Length != 0)
        {
            line64 = Utility.OrderLine(line64);
            line.Add(line64);
        }

        if (line65.Length != 0)
        {
            line65 = Utility.OrderLine(line65);
            line.Add(line65);
        }

        if (line66.Length != 0)
        {
            line66 = Utility.OrderLine(line66);
            line.Add(line66);
        }
        
        if (line67.Length != 0)
        {
            line67 = Utility.OrderLine(line67);
            line.Add(line67);
        }

        if (line68.Length != 0)
        {
            line68 = Utility.OrderLine(line68);
            line.Add(line68);
        }

        if (line69.Length != 0)
        {
            line69 = Utility.OrderLine(line69);
            line.Add(line69);
        }

        if (line70.Length != 0)
        {
            line70 = Utility.OrderLine(line70);
            line.Add(line70);
        }
        // The checks keep ascending field order, so the packed list stays sorted by field number
        // whichever fields are empty.
        if (line71.Length != 0)
        {
            line71 = Utility.OrderLine(line71);
            line.Add(line71);
        }

        if (line72.Length != 0)
        {
            line72 = Utility.OrderLine(line72);
            line.Add(line72);
        }

        if (line73.Length != 0)
        {
            line73 = Utility.OrderLine(line73);
            line.Add(line73);
        }

        if (line74.Length != 0)
        {
            line74 = Utility.OrderLine(line74);
            line.Add(line74);
        }

        if (line75.Length != 0)
        {
            line75 = Utility.OrderLine(line75);
            line.Add(line75);
        }

        if (line76.Length != 0)
        {
            line76 = Utility.OrderLine(line76);
            line.Add(line76);
        }

        if (line77.Length != 0)
        {
            line77 = Utility.OrderLine(line77);
            line.Add(line77);
        }

        if (line78.Length != 0)
        {
            line78 = Utility.OrderLine(line78);
            line.Add(line78);
        }

        if (line79.Length != 0)
        {
            line79 = Utility.OrderLine(line79);
            line.Add(line79);
        }

        // Last check; afterwards the list holds 80 arrays only if every field has at least one
        // Transform.
        if (line80.Length != 0)
        {
            line80 = Utility.OrderLine(line80);
            line.Add(line80);
        }

	}
	
}
