/*
 * Picks a random message format for a tag from a text asset. The asset is parsed on the first read
 * of Formats: each line is split on ';', the first field is the format and every later field is a
 * tag it is filed under. GetFormatForTag draws uniformly across that tag's formats and the
 * untagged ones combined.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class DonMessageGenerator : MonoBehaviour {
    public TextAsset MessagesFile;

    Dictionary<string, List<string>> formats;
    List<string> alwaysValid;

    Dictionary<string, List<string>> Formats {
        get {
            if (formats== null) {
                formats = GenenateFormats();
            }
            return formats;
        }
    }
    /// <summary>
    /// A line with no tags is valid for every tag. Lines with a blank format, empty lines included,
    /// are skipped.
    /// </summary>
    Dictionary<string, List<string>> GenenateFormats() {
        Dictionary<string, List<string>> tempFormats = new Dictionary<string, List<string>>();
        alwaysValid = new List<string>();
        string[] messages = MessagesFile.text.Split('\r', '\n');
        foreach(string c in messages) {
            string[] headers = c.Split(';');
            if(string.IsNullOrWhiteSpace(headers[0])) {
                continue;
            }
            string s = headers[0];
            if(headers.Length == 1) {
                alwaysValid.Add(s);
            }
            else {
                for (int i = 1; i < headers.Length; i++) {
                    string t = headers[i];
                    if (!tempFormats.ContainsKey(t)) {
                        tempFormats[t] = new List<string>();
                    }
                    tempFormats[t].Add(s);
                }
            }
        }
        return tempFormats;
    }

    public string GetFormatForTag(string tag) {
        List<string> validFormats;
        Formats.TryGetValue(tag, out validFormats);
        // A tag with no entry leaves validFormats null, so only the untagged formats can be
        // chosen.
        int numValid = validFormats?.Count ?? 0 ;
        // alwaysValid is filled by GenenateFormats, which the Formats read above has already run,
        // so it is set by this point.
        int numAlways = alwaysValid.Count;
        // With 2 tagged and 3 untagged formats, choice is 0 to 4; 0 or 1 selects a random tagged
        // format, and 2 to 4 map to alwaysValid[0] to alwaysValid[2].
        int choice = Random.Range(0, numAlways + numValid);
        if(choice < numValid) {
            return validFormats[Random.Range(0, validFormats.Count)];
        }
        else {
            return alwaysValid[choice - numValid];
        }
    }

}
