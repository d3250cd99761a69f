/*
 * Holds two fixed lists of Chinese and English quotes and hands out one at random, formatted for
 * display. Each stored entry is the quote, a "-" separator and an optional attribution. The static
 * constructor fills both lists before any member is first used, so callers need no setup step. The
 * two Pick methods draw a random entry and pass it to constructLine, which splits off the
 * attribution and wraps the quote in double quotes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DialoguesOnly
{
    /// <summary>
    /// Filled once by ChineseDialoguesGenerator and only read afterwards; PickChineseWord indexes
    /// into it.
    /// </summary>
    private static List<string> cn_memes { get; set; }

    /// <summary>
    /// Filled once by EnglishDialoguesGenerator and only read afterwards; PickEnglishWord indexes
    /// into it.
    /// </summary>
    private static List<string> en_memes { get; set; }

    private static Dictionary<string, string> en_dict { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Runs before the first access to any member, so both lists are populated before either Pick
    /// method can index into them.
    /// </summary>
    static DialoguesOnly()
    {
        DialoguesOnly.ChineseDialoguesGenerator();
        DialoguesOnly.EnglishDialoguesGenerator();
    }

    /// <summary>
    /// Every entry must contain exactly one "-" because constructLine splits on it. Text before the
    /// dash is the quote, text after is the attribution or nothing. A line break inside a quote is
    /// kept as "\n" and survives formatting.
    /// </summary>
    private static void ChineseDialoguesGenerator()
    {
        List<string> list = new List<string>();
        list.Add("人是铁饭是钢, 记得吃饭。-");
        list.Add("吃饭不积极, 思想有问题。-");
        list.Add("长命功夫长命做, 珍惜身体。-");
        list.Add("百事可乐, 还是可口可乐?-");
        list.Add("你觉得我们将去往何方?\n我想去码头整点薯条.-");
        list.Add("台上1分钟, 台下60秒.-");
        list.Add("做人没有理想, 那跟咸鱼有什么区别?-");
        list.Add("小姐, 请问一下, 有没有卖半岛铁盒?-");
        list.Add("海鸟跟鱼相爱, 只是一场意外。-");
        list.Add("每天少吃一顿饭, 时间一长就省下很大一笔钱,这笔钱留着日后看胃病用。-");
        list.Add("你的朋友圈好久没提及星球, 银河、宇宙、梦想、文学了, 怎么了是不是跟我一样去打工了?-");
        list.Add("世界上最短的距离就是\"我上班了\"到\"我想下班了\"。-");
        list.Add("钱确实是身外之物, 都在别人的口袋里。-");
        list.Add("生活如意, 频繁地刷手机;\n生活不如意, 焦虑地刷手机。-");
        list.Add("没人等你下班, 但总是有, 35个待办事项在等你。-");
        list.Add("谈恋爱吗? 谈两天吧, 我周末没事。-");
        list.Add("上班=有钱, 有钱=快乐, 所以上班=快乐多-");
        list.Add("我太爱上班了, 这种累死累活还挣不到钱的感觉太让人着迷了。-");
        list.Add("月薪一千五, 命比咖啡苦。-");
        list.Add("如果我有什么让你不喜欢的地方,\n麻烦你自己克服一下。-");
        list.Add("今天的会议主题是:\n《如何减少无意义的会议》-");
        list.Add("你今天来得好早啊, 不, 我昨天来的。-");
        list.Add("买东西是因为人们, 都需要道具来想象生活。-");
        list.Add("开着汽车, 去健身房里, 骑自行车。-");
        list.Add("周末的我: 轻松熬夜, 2点才睡\n工作日的我: 焦虑熬夜, 2点才睡。-");
        list.Add("打起精神3分钟就能做完事情,\n但是打起精神却要3小时。-");
        list.Add("当手里的活儿多到不知该从何下手的时候,\n我们就应该静下心来玩手机。-");
        list.Add("如果我们觉得还有人是正常人,\n那只是因为我们还不够了解他-格蒙德·弗洛伊德");
        list.Add("失眠是大脑对我们白天所有忘记思考的事情的报复。-诺曼·梅勒");
        list.Add("不要因为睡懒觉, 而感到自责, 因为你起来也创造不了什么有用的价值, 你能在浪费时间中获得乐趣, 就不是浪费时间。-伯兰特·罗素");
        list.Add("人际交往的高段位技巧: \n热情、大方、一问三不知-王朔");
        list.Add("假如做事要面面俱到,\n那就什么事都不能做了-鲁迅");
        list.Add("工作的最重要形式之一就是休息-马林诺夫斯基");
        list.Add("我想过上一种不被闹钟吵醒的生活-余华");
        list.Add("我的修身原则: 一、不工作; 二、没人管; 三、一个人-木心");
        list.Add("任何苦难, 都能把我打倒-卡夫卡");
        list.Add("911年7月15日: 打牌-胡适");
        list.Add("我从没喜欢过工作, 我的目标永远是得过且过-雷蒙德·卡佛");
        list.Add("没有钱用又懒得去挣钱,\n请您给我寄一些钱过来吧-契诃夫");
        list.Add("我什么都能拒绝, 除了诱惑。-王尔德");
        list.Add("尽我最大力量, 别的就管他娘。-张爱玲");
        list.Add("你凭什么认为你十年寒窗,\n能抵得过我三代从商。-盛田昭夫");
        list.Add("1858年9月20日: 很累不想爱了,也不想劳动了。-托尔斯泰");
        list.Add("你想干什么? 我想游手好闲。-毛姆");
        list.Add("精神濒临崩溃的症状之一, 就是相信自己的工作非常重要。-伯兰特·罗素");
        list.Add("你爱当笨蛋就去当吧, 你有这个权利。\n-王小波");
        list.Add("我何必想这些屁事, 这根本不该是我的事。\n-王小波");
        list.Add("猪是否能快乐地像人, 我们不知道, 但是人容易满足地像猪, 我们是经常看见的。-钱钟书");
        list.Add("\"应该\"是一个没用的词, 它指的是没有发生的事情, 它属于一个平行宇宙, 属于另一个维度的空间。-玛格丽特·阿特伍德");
        list.Add("你不要说我喜欢你,\n你要说这夏夜的月色真美丽-夏目漱石。");
        list.Add("不受教育的人, 因为不识字, 上人的当; 受教育的人, 因为识了字, 上印刷品的当。-钱钟书");
        list.Add("铁杵能磨成针, 但木杵只能磨成牙签。-李敖");
        list.Add("别人的痛苦才是艺术源泉, 而你去受苦, 只会成为别人的艺术源泉。-王小波");
        list.Add("人之患, 在好为人师。-孟子");
        list.Add("如果一直战斗, 就无法同时发笑了。-杜尚");
        // Replaces the property value with the finished list in a single assignment.
        DialoguesOnly.cn_memes = list;
    }

    /// <summary>
    /// Same format rule as the Chinese list: exactly one "-", attribution after it, possibly empty.
    /// </summary>
    private static void EnglishDialoguesGenerator()
    {
        List<string> list = new List<string>();
        list.Add("Yesterday you said tomorrow-");
        list.Add("Man struggle upwards, water flows downwards.-");
        list.Add("Live in the moment-");
        list.Add("C'est La Vie-");
        list.Add("There's no place like home-");
        list.Add("Go Big or Go Home-");
        list.Add("Strike while the iron is hot-");
        list.Add("Fish proposes, God disposes-");
        list.Add("May the force be with you-Star Wars");
        list.Add("Life was like a box of chocolates, you never know what you're gonna get.-Forrest Gump");
        list.Add("Keep your friends close, but your enemies closer-The Godfather");
        list.Add("Here's Johnny!-The Shinning");
        list.Add("With great power comes great responsibility-Spider Man");
        list.Add("I am gonna make him an offer he can't refuse-The Godfather");
        list.Add("I can do this all day-Captain America");
        list.Add("You are gonna need a bigger boat-Jaws");
        list.Add("You know some birds are not meant to be caged, their feathers are just too bright.-The shawshank redemption");
        list.Add("Stay Hungry, Stay Foolish.-Steve Jobs");
        list.Add("Winners never quit and quitters never win.-Vince Lombardi");
        list.Add("Your time is limited, so don't waste it living someone else's life.-Steve Jobs");
        list.Add("Success is walking from failure to failure with no loss of enthusiasm.-Winston Churchill");
        list.Add("Genius is 1% inspiration, and 99% perspiration.-Thomas Edison");
        list.Add("Sail away from the safe harbor. Catch the trade winds in your sails. Explore. Dream. Discover.-Mark Twain");
        list.Add("Your most unhappy customers are your greatest source of learning.-Bill Gates");
        list.Add("I knew that if I failed I wouldn't regret that, but I knew the one thing I might regret is not trying.-Jeff Bezos");
        list.Add("If your dreams don't scare you, they are too small.-Richard Branson");
        list.Add("It always seems impossible until it's done.-Nelson Mandela");
        list.Add("Keep your face always toward the sunshine, and shadows will fall behind you.-Walt Whitman");
        list.Add("Success is not final, failure is not fatal, it is the courage to continue that counts.-Winston Churchill");
        list.Add("It is during our darkest moments that we must focus to see the light.-Aristotle");
        list.Add("The best time to plant a tree was 20 years ago. The second best time is now.-Dambisa Moyo");
        list.Add("Some people want it to happen, some wish it would happen, others make it happen.-Michael Jordan");
        list.Add("Amateus sit around and wait for inspiration. The rest of us just get up and go to work.-Stephen King");
        list.Add("Twenty years from now you'll be more disappointed by the things you did not do than the ones you did.-Mark Twain");
        list.Add("You miss 100% of the shots you don't take.-Wayne Gretzky");
        list.Add("Insomnia is the mind's revenge for all the thoughts we forgot to have in the day.-Noman Mailer");
        list.Add("The only people we can think of as normal are those we don't yet know very well.-Sigmund Freud");
        list.Add("The time you enjoy wasting is not wasted time.-Bertrand Russell");
        DialoguesOnly.en_memes = list;
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1. An
    /// empty list would make the index 0 out of range and throw.
    /// </summary>
    public static string PickChineseWord()
    {
        return DialoguesOnly.constructLine(DialoguesOnly.cn_memes[UnityEngine.Random.Range(0, DialoguesOnly.cn_memes.Count)]);
    }

    /// <summary>
    /// Same selection as PickChineseWord over the English list; each entry is equally likely.
    /// </summary>
    public static string PickEnglishWord()
    {
        return DialoguesOnly.constructLine(DialoguesOnly.en_memes[UnityEngine.Random.Range(0, DialoguesOnly.en_memes.Count)]);
    }

    /// <summary>
    /// Turns "quote-author" into a quoted display line. For "May the force be with you-Star Wars"
    /// the split gives two parts and the result is "May the force be with you" in quotes, then " -
    /// Star Wars". For "Live in the moment-" the second part is empty, so only the quoted text is
    /// returned.
    /// </summary>
    public static string constructLine(string input)
    {
        // StringSplitOptions.None keeps empty segments, so a trailing dash still yields two parts,
        // the second one empty.
        string[] parts = input.Split("-", StringSplitOptions.None);
        // A missing dash (one part) or more than one dash (three or more parts) returns an error
        // string containing only the first segment instead of a formatted quote.
        if (parts.Length != 2)
        {
            return "PickEnglishWord ERROR - 106: " + parts[0];
        }
        if (parts[1].Length == 0)
        {
            return "\"" + parts[0] + "\"";
        }
        // The quote and its attribution are joined with " - " after the closing quote mark.
        return "\"" + parts[0] + "\" - " + parts[1];
    }
}
