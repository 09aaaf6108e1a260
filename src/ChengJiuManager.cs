/*
 * Keeps one finish flag per achievement type, plus counters for ads played and name edits, a
 * random key index and a code string, and stores them all in one protected save file. InitInfo
 * clears state, builds an unfinished entry for every type and then calls Open, which marks types
 * listed in the file as finished. Save writes the XML, signs it with an MD5 tail, DES-encrypts it
 * and interleaves the characters. Open undoes the interleave, decrypts, checks the hash and loads
 * the values. The two counters are stored with a fixed base added, and their getters subtract it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class ChengJiuManager : IGameManager
{
    /// <summary>
    /// One entry per achievement type, filled by InitInfo; the loops in this class read its Values.
    /// </summary>
    private Dictionary<ChengJiuType, ChengJiuInfo> chengjiuList = new Dictionary<ChengJiuType, ChengJiuInfo>();
    /// <summary>
    /// Holds the base from GetDefaultValue plus the real count, so the number on disk is never the
    /// plain count; the same holds for editname.
    /// </summary>
    private int palyads = 0;
    private int editname = 0;
    /// <summary>
    /// Zero means no key index has been picked yet; GetKeyIndex then creates one.
    /// </summary>
    private int keyindex = 0;
    private string cdkey = string.Empty;

    public void InitInfo()
    {
        Reset();
        // Relies on the enum values from PersonalLvl_1 to all being contiguous, since ++ steps
        // through every integer in between, both ends included.
        for (ChengJiuType i = ChengJiuType.ChengJiuType_PersonalLvl_1; i <= ChengJiuType.ChengJiuType_all; ++i)
        {
            ChengJiuInfo info = NewChengJiuInfo(i);
            chengjiuList.Add(i, info);
        }
        // Runs after the list is built so that saved types find their entry; if there is no file,
        // or it fails to load or verify, every entry stays unfinished.
        Open();
    }

    //创建
    private ChengJiuInfo NewChengJiuInfo(ChengJiuType type)
    {
        ChengJiuInfo newInfo = new ChengJiuInfo() { ChengJiuType = type, IsFinish = false };
        return newInfo;
    }

    //获得
    public ChengJiuInfo GetChengJiuInfo(ChengJiuType type)
    {
        ChengJiuInfo info = null;
        // Returns null for a type with no entry, which Open uses to skip unknown saved types.
        chengjiuList.TryGetValue(type, out info);
        return info;
    }




    public void Reset()
    {
        // Must run before InitInfo adds entries, or calling InitInfo twice would throw on
        // duplicate keys; keyindex and cdkey are left as they are.
        chengjiuList.Clear();

        int value = GetDefaultValue();
        palyads = value;
        editname = value;
}

    /// <summary>
    /// Appends to the caller's list without clearing it and returns how many entries are finished,
    /// so an empty dictionary adds nothing and returns 0.
    /// </summary>
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        int finishCout = 0;
        foreach(ChengJiuInfo info in chengjiuList.Values)
        {
            if (info.IsFinish) finishCout++;
            infoList.Add(info);
        }
        return finishCout;
    }

    /// <summary>
    /// Only unfinished entries are checked each tick.
    /// </summary>
    public void UpdateEvent(float dt)
    {
        foreach (ChengJiuInfo info in chengjiuList.Values)
        {
            if (!info.IsFinish)
            {
                info.CheckUpdate();
            }
        }

    }

    private string GetChengJiuPath()
    {
        string path = string.Format("{0}{1}{2}", Application.persistentDataPath, "/makemoney_chengjiu", ".xml");
        return path;
    }


    /// <summary>
    /// The MD5 in the tail covers only the header and chengjiulist text, not the tail or closing
    /// tag that follow.
    /// </summary>
    public void Save()
    {
        string path = GetChengJiuPath();
        string head = SaveFileHeader();
        string content = SaveChengJiuData();

        string kakaku = string.Format("{0}\n{1}", head, content);

        string key = GlobaleData.GetFileKey();
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        string code = StrHadle.GetMD5Hash(md5, kakaku);

        string tailStr = string.Format("<tail  time=\"{0}\"/>", code);
        string tail = string.Format("{0}\n{1}\n</kakaku>", kakaku, tailStr);

        string finalSaveStr = string.Format(tail, code);
        // The whole XML, tail included, is DES-encrypted with the key from GlobaleData before the
        // characters are reordered.
        string secretStr = StrHadle.EncryptDES(finalSaveStr, key);
        int len = secretStr.Length;

        // Characters at even positions are written first, then odd ones; for example "abcd" is
        // stored as "acbd".
        StringBuilder evenStr = new StringBuilder();
        StringBuilder oddStr = new StringBuilder();
        for (int i = 0; i < len; i += 2)
        {
            evenStr.Append(secretStr[i]);
        }
        for (int i = 1; i < len; i += 2)
        {
            oddStr.Append(secretStr[i]);
        }

        File.WriteAllText(path, (evenStr.ToString() + oddStr.ToString()));
        Debug.Log("保存成就");
    }


    public void Open()
    {
        // Reverses Save step by step: undo the interleave, decrypt, verify the hash, then read the
        // values.
        string path = GetChengJiuPath();
        if (File.Exists(path))
        {
            string secretStr = File.ReadAllText(path);
            int len = secretStr.Length;

            // Pairs character i of the first half with character i of the second half, so "acbd"
            // (headLen 2) becomes "abcd" again.
            int headLen = len / 2;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < headLen; i++)
            {
                sb.Append(secretStr[i]);
                sb.Append(secretStr[i + headLen]);
            }
            // With an odd length the middle character is appended at the end.
            if (len % 2 != 0)
            {
                sb.Append(secretStr[headLen]);
            }
            string cutSecretStr = sb.ToString();


            string key = GlobaleData.GetFileKey();
            int offset = GlobaleData.GetFileOffset();
            string str = StrHadle.DecryptDES(cutSecretStr, key);
            Debug.Log("成就数据长度:" + str.Length);

            // The hash is taken over everything except the last offset characters, so it matches
            // Save's hash only when offset equals the length of the tail and closing tag.
            string kakakuStr = str.Substring(0, Mathf.Max(0, str.Length - offset));
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            string signCode = StrHadle.GetMD5Hash(md5, kakakuStr);

            XmlDocument xml = new XmlDocument();
            // No resolver means no external entities or DTDs are fetched while parsing.
            xml.XmlResolver = null;
            try
            {
                xml.LoadXml(str);
            }
            catch (XmlException)
            {
                // Text that is not valid XML is treated as edited; the method returns with every
                // entry still unfinished and the counters at their reset values.
                Debug.Log("存档被修改过");
                return;
            }

            // The tail is the last child of the kakaku root, and its time attribute holds the
            // hash.
            XmlNode codeNode = xml.SelectSingleNode("kakaku").LastChild;
            string saveCode = (codeNode.Attributes["time"]).Value;

            if (saveCode.Equals(signCode))
            {
                Debug.Log("存档合法 code = " + saveCode);
            }
            else
            {
                Debug.Log("存档被修改过");
                return;
            }

            XmlElement root = (XmlElement)xml.SelectSingleNode("kakaku");

            XmlElement cj_root = (XmlElement)root.SelectSingleNode("chengjiulist");
            palyads = int.Parse(cj_root.GetAttribute("playads"));
            editname = int.Parse(cj_root.GetAttribute("editname"));

            // keyindex and cdkindex are read only when present; otherwise the values already in
            // memory are kept.
            if(root.HasAttribute("keyindex"))
            {
                keyindex = int.Parse(root.GetAttribute("keyindex"));
                cdkey = root.GetAttribute("cdkindex");
            }

            XmlNodeList cjWapper = cj_root.ChildNodes;
            // Every saved element marks its type finished before that entry reads its own data
            // from the element.
            foreach (XmlElement ele in cjWapper)
            {
                ChengJiuType type = (ChengJiuType)int.Parse(ele.GetAttribute("type"));
                ChengJiuInfo info = GetChengJiuInfo(type);

                if (info != null)
                {
                    info.IsFinish = true;
                    info.Open(ele);
                }
            }
        }
    }


    /// <summary>
    /// Entries whose Save returns an empty string are left out, so only the others appear under
    /// chengjiulist.
    /// </summary>
    private string SaveChengJiuData()
    {
        string subData = string.Empty;

        foreach (ChengJiuInfo info in chengjiuList.Values)
        {
            string temp = info.Save();
            if (temp !=string.Empty)
            {
                subData = string.Format("{0}\n{1}", subData, temp);
            }
        }

        string childNode = string.Format("<chengjiulist playads=\"{0}\" editname=\"{1}\" > \n{2}\n</chengjiulist>\n",
            palyads, editname, subData);

        return childNode;
    }

    private string SaveFileHeader()
    {
        // The key index and code are stored as root attributes, and GetKeyIndex creates a key
        // index here if none exists.
        string head = string.Format("<kakaku  keyindex=\"{0}\" cdkindex=\"{1}\" 官方QQ群=\"{2}\" 郑重声明=\"为了避免成就存档失效，请勿随意修改存档\">",
            GetKeyIndex(), GetCDKey(), GlobaleData.GetQQString());

        return head;
    }

    private string SaveFileTail()
    {
        string tail = string.Format("<tail/>");
        return tail;
    }




    // 永久增长属性
    public int GetDefaultValue()
    {
        return 10000 + 5289;
    }



    public void SaveCDK()
    {
        Save();
    }

    public int GetKeyIndex()
    {
        // Creates the index on first use, so callers always get a nonzero value.
        if (keyindex == 0)
        {
            ResetKeyIndex();
        }

        return keyindex;
    }

    public string GetKeyStr(int index)
    {
        string keyString = GlobaleData.GetKeyString(GetKeyIndex(), index);

        return keyString;
    }

    public void ResetKeyIndex()
    {
        if (keyindex == 0)
        {
            // A first index lies in [99, 10000000).
            keyindex = SecureRange(99, 10000000);
        }
        else
        {
            // A later index adds parts of the old one; for example, an old index of 4680 gives a
            // new random value plus 2340 + 20 + 10 + 1 = 2371.
            keyindex = SecureRange(99, 10000000) + keyindex / 2 + keyindex / 234 + keyindex / 467 + 1;
        }
    }

    private static int SecureRange(int min, int max)
    {
        using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            // Four random bytes are read as a uint and reduced modulo max - min, giving a value
            // from min up to max - 1.
            return min + (int)(value % (uint)(max - min));
        }
    }

    public string GetCDKey()
    {
        return cdkey;
    }

    public void AddPlayAdsCount()
    {
        palyads++;
    }
    public void AddEditNameCount()
    {
        editname++;
    }

    public int GetPlayAdsCount()
    {
        // Undoes the base added at Reset, so right after a reset this returns 0.
        return palyads - GetDefaultValue();
    }

    public int GetEditNameCount()
    {
        return editname - GetDefaultValue();
    }

}
