/*
 * Builds random viewers from three text assets: first names, last names and lines of country data.
 * Each list is parsed once, on first use, and cached. RandomViewer picks a country and a purse
 * sized from its Money; RecommandedBy derives a new viewer from an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ViewerFactory : MonoBehaviour
{
    public TextAsset Prénom;
    public TextAsset Nom;
    public TextAsset Nationalité;
    
    string[] _PrenomList;
    string[] _NomList;

    string[] PrenomList
    {
        get
        {
            if (_PrenomList == null)
            {
                // Built once on first use. The split breaks on every whitespace character and drops
                // empty entries, so each first name in the file must be a single word.
                _PrenomList = Prénom.text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            }

            return _PrenomList;
        }
    }
    string[] NomList
    {
        get
        {
            if (_NomList == null)
            {
                // Like first names, surnames are split on any whitespace, so each must be a single
                // word.
                _NomList = Nom.text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            }

            return _NomList;
        }
    }
    
    
    Dictionary<string, Country> _NationaliteList;

    Dictionary<string, Country> NationaliteList
    {
        get
        {
            if (_NationaliteList == null)
            {
                // Lines without exactly three semicolon fields are skipped. A non-integer number
                // makes int.Parse throw, and a repeated country name makes ToDictionary throw.
                _NationaliteList = Nationalité
                    .text.Split('\n')
                    .Select(FromFileLine)
                    .Where(c => c != null)
                    .ToDictionary(c => c.Name);
            }

            return _NationaliteList;
        }
    }
    

    Country FromFileLine(string line)
    {
        string[] split = line.Split(';');
        if (split.Length != 3)
        {
            return null;
        }
        return new Country
        {
            Name = split[0],
            Population = int.Parse(split[1]),
            Money = int.Parse(split[2]),
        };
    }


    public const long WorldPopulation = 7_490_731_379;
    

    public Viewer RandomViewer()
    {
        int nationCount = NationaliteList.Values.Count;
        // Range with int bounds excludes the maximum, so every country can be drawn. With no
        // countries the index throws.
        Country randomCountry = NationaliteList.Values.ToList()[UnityEngine.Random.Range(0, nationCount)];
        // The comment marks 1/365 as one day of a year, and the random part adds up to nine more
        // days. Money 36500 thus yields 100 to 1000.
        float moneyMultiplier =  0.002739726f /* 1j by year */ + UnityEngine.Random.value * 0.024657534f;
        return new Viewer
        {
            name = RandomName(),
            Nationality = randomCountry,
            Money = Mathf.CeilToInt( moneyMultiplier * randomCountry.Money),
            Activities = new Dictionary<string, float>(),
        };
    }

    public Viewer RecommandedBy(Viewer viewer)
    {
        
        float moneyMultiplier =  0.002739726f /* 1j by year */ + UnityEngine.Random.value * 0.024657534f;
        return new Viewer
        {
            name = RandomName(),
            Nationality = viewer.Nationality,
            Money = Mathf.CeilToInt(moneyMultiplier * viewer.Nationality.Money),
            Activities = viewer.Activities,
            Interest = viewer.Interest / 3f,
        };
    }
    

    string RandomName()
    {
        return PrenomList[UnityEngine.Random.Range(0, PrenomList.Length)] + " " + NomList[UnityEngine.Random.Range(0, NomList.Length)];
    }

}
