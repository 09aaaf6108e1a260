/*
 * Each word in the list is tried at every start position. Matched characters are marked in a
 * shared bool array, so overlapping or repeated hits merge. The output is then rebuilt with each
 * marked character swapped for replaceStr. MatchAt does the per-position comparison, handling case
 * folding and skipped whitespace.
 */
using System.Text;

//敏感词过滤
public static class WordFilter
{
    //敏感词表
    private static readonly string[] words =
    {
        "傻逼", "草泥马", "操你", "王八蛋", "混蛋", "贱人", "去死", "滚蛋", "他妈的",
        "毒品", "贩毒", "赌博", "色情", "嫖娼", "枪支", "fuck", "shit", "屌",
    };

    //把text里的敏感词每个字换成replaceStr，结果放在result，返回是否有替换
    //limitlen: 比这个长度短的词不检查
    //ignoreCase: 英文字母不区分大小写
    //skipSpace: 词的字之间夹着空白也算命中
    public static bool filter(string text, out string result, int limitlen = 1, bool ignoreCase = false, bool skipSpace = false, string replaceStr = "*")
    {
        result = text ?? string.Empty;
        bool[] hit = new bool[result.Length];
        bool isFind = false;
        foreach (string word in words)
        {
            // The limitlen test sits in the loop condition, so a word shorter than it is never
            // scanned.
            for (int start = 0; word.Length >= limitlen && start < result.Length; start++)
            {
                // A mismatch returns -1, so the marking loop below runs zero times.
                int end = MatchAt(result, start, word, ignoreCase, skipSpace);
                for (int i = start; i < end; i++)
                {
                    // Whitespace inside a skipSpace match is never marked, so "f u c k" becomes "*
                    // * * *".
                    hit[i] = hit[i] || !char.IsWhiteSpace(result[i]);
                }
                isFind = isFind || start < end;
            }
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
            sb.Append(hit[i] ? replaceStr : result[i].ToString());
        }
        result = sb.ToString();
        return isFind;
    }

    //从start开始匹配一个词，返回词的结束位置，不匹配返回-1
    private static int MatchAt(string text, int start, string word, bool ignoreCase, bool skipSpace)
    {
        int pos = start;
        for (int j = 0; j < word.Length; j++, pos++)
        {
            // Because j > 0, whitespace is skipped only between characters, never before the first
            // one.
            while (skipSpace && j > 0 && pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
            if (pos >= text.Length)
            {
                return -1;
            }
            char a = ignoreCase ? char.ToLowerInvariant(text[pos]) : text[pos];
            char b = ignoreCase ? char.ToLowerInvariant(word[j]) : word[j];
            if (a != b)
            {
                return -1;
            }
        }
        return pos;
    }
}
