/*
 * Reads a tab-separated integer grid from a Resources text asset into a two-dimensional array, and
 * recognises a specific default-looking texture.
 */
using UnityEngine;
using System;

public class MyUtilities {

public static int[,] ParseFile(string filename, int arrayLength) {

    TextAsset infoAsset = (TextAsset) Resources.Load(filename, typeof(TextAsset));
        string input = infoAsset.ToString();

        // Splitting on both CR and LF and dropping empty entries means CRLF endings and blank
        // lines produce no rows.
        string[] lines = input.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        int[,] output = new int[lines.Length, arrayLength];

        for (int i = 0; i < lines.Length; i++)
        {
            string[] tabs = lines[i].Split(new char[] { '\t' });

            if (tabs.Length != arrayLength)
            {
                Debug.Log("Misforned input on line " + (i + 1));
            }

            // Short rows keep zeros in missing cells, extra columns are ignored and non-numbers
            // become -1; cells 1, x, 3 with arrayLength 4 give 1, -1, 3, 0 and a log.
            for (int j = 0; j < Mathf.Min(tabs.Length, arrayLength); j++)
            {
                int res = 0;
                if (Int32.TryParse(tabs[j], out res))
                {
                    output[i, j] = res;
                }
                else
                {
                    output[i, j] = -1;
                }
            }
        }

        return output;

}

public static bool isErrorImage( Texture tex )
	{
		// Unity's bool conversion makes null or destroyed textures return false; every listed
		// property must match exactly.
		if ( tex 
                && tex.name == string.Empty 
                && tex.height == 8 
                && tex.width == 8 
                && tex.filterMode == FilterMode.Bilinear 
                && tex.anisoLevel == 1 
                && tex.wrapMode == TextureWrapMode.Repeat 
                && tex.mipMapBias == 0f )
		{
			return true;
		}

		return false;
	}

}
