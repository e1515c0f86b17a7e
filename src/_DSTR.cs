/*
 * Static helpers that turn data strings into values. The list parsers split on commas and tabs,
 * skip empty tokens, add to the caller's list, and return false only for null input. GetRect reads
 * four integers through GetIntList. _ToBool accepts only the exact text "true". UIString reads the
 * shared m_StringTable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class _DSTR
{
    public static Dictionary< int, string > m_StringTable = new Dictionary< int, string >();

    /// <summary>
    /// Adds to kOut rather than replacing its contents; e.g. "1,,2\t3" adds 1, 2 and 3. A token
    /// that is not an integer makes Convert.ToInt32 throw FormatException.
    /// </summary>
    public static bool GetIntList( string value, ref List< int > kOut )
    {
        if (value == null) return false;
        
        char[] delimiter = {',' ,'\t'};
        string[] split = value.Split(delimiter);		
        
        foreach (string s in split)
        {
            if( s != string.Empty )
            {			
                kOut.Add(System.Convert.ToInt32(s));
            }
        }	
        
        return true;
    }
    
    public static bool GetFloatList( string value, ref List< float > kOut )
    {
        if (value == null) return false;
        
        char[] delimiter = {',' ,'\t'};
        string[] split = value.Split(delimiter);		
        
        foreach (string s in split)
        {
            if( s != string.Empty )
            {			
                kOut.Add((float)System.Convert.ToDouble(s));
            }
        }	
        
        return true;
    }
    
    /// <summary>
    /// Keeps each non-empty token exactly as written, so surrounding spaces stay in the strings.
    /// </summary>
    public static bool GetStringList( string value, ref List< string > kOut )
    {
        if (value == null) return false;
        
        char[] delimiter = {',' ,'\t'};
        string[] split = value.Split(delimiter);		
        
        for(int i = 0 ; i < split.Length ; i++)
        {
            if( split[i] != string.Empty )
            {
                kOut.Add(split[i]);
            }
        }	
        
        return true;
    }
    
    /// <summary>
    /// Only the exact lowercase "true" gives true; "True" or "1" give false.
    /// </summary>
    public static bool _ToBool( string value )
    {
        if( value == null ) return false;
        if( value == "true" ) return true;
        return false;
    }
    
    /// <summary>
    /// The string holds two corner points, not a size: "10,20,50,80" gives x 10, y 20, width 40 and
    /// height 60. Fewer than four numbers makes the list indexing throw.
    /// </summary>
    public static Rect GetRect( string value )
    {
        if( value == null )
            return new Rect(0, 0, 0, 0);
        
        List< int > list = new List< int >();
        GetIntList( value, ref list );
        
        Rect rt;

		rt = new Rect();
		rt.x = list[0];
		rt.y = list[1];
		rt.width  = list[2] - rt.x;
		rt.height = list[3] - rt.y;
        
        list.RemoveRange( 0, list.Count );
        return rt;
    }	
    
    /// <summary>
    /// A missing key returns an empty string instead of throwing.
    /// </summary>
    public static string UIString( int iIndex )
    {
        if( m_StringTable.ContainsKey( iIndex ) )
            return m_StringTable[ iIndex ];
        return string.Empty;
    }
}
