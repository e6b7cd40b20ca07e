/*
 * Keeps one shared, process-wide tree of progress steps per step enum. Extension methods update an
 * entry in that tree and, when given a callback, await it with the resulting StepInfo. The static
 * constructor builds the leaf steps first and the composite steps after, because each Get_ method
 * links static fields that must already hold their instances. The generic SetAsync, Set and Set2
 * find the tree for an enum type by reflection over the public fields. They therefore act on the
 * static instances and never on trees returned by later Get_ calls.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;


namespace Core.Model;

public static class Prog
{
    public static readonly Step<TS_PdfConvertStep> TS_PdfConvertStep;
    public static readonly Step<TS_TranslateStep> TS_TranslateStep;

    public static readonly Step<CS_PdfConvertStep> CS_PdfConvertStep;
    public static readonly Step<CS_TranslateStep> CS_TranslateStep;
    public static readonly Step<CS_MergeTranslateStep> CS_MergeTranslateStep;

    public static readonly Step<TranslateStep> TranslateStep;
    public static readonly Step<CS_PreTranslateStep> CS_PreTranslateStep;
    public static readonly Step<ConvertBeforeStep> ConvertBeforeStep;
    public static readonly Step<CS_MergeFileStep> CS_MergeFileStep;
    public static readonly Step<PdfConvertStep> PdfConvertStep;
    public static readonly Step<CS_ImportMemoryLibStep> CS_ImportMemoryLibStep;

    /// <summary>
    /// Order matters here. A field read before its assignment is still null, so moving
    /// TranslateStep below TS_TranslateStep would link null into TS_TranslateStep. Every
    /// constructor call here passes numbers that sum to 100, e.g. 33+33+34 or 20+15+30+15+10+10.
    /// </summary>
    static Prog()
    {
        CS_PreTranslateStep = new Step<CS_PreTranslateStep>(50, 50);
        ConvertBeforeStep = new Step<ConvertBeforeStep>(33, 33, 34);
        CS_MergeFileStep = new Step<CS_MergeFileStep>(70, 30);
        PdfConvertStep = new Step<PdfConvertStep>(25, 25, 25, 25);
        CS_ImportMemoryLibStep = new Step<CS_ImportMemoryLibStep>(30, 70);

        TranslateStep = Get_TranslateStep();

        TS_PdfConvertStep = Get_TS_PdfConvertStep();
        TS_TranslateStep = Get_TS_TranslateStep();

        CS_PdfConvertStep = Get_CS_PdfConvertStep();
        CS_TranslateStep = Get_CS_TranslateStep();
        // The shared merge step holds one translate child.
        CS_MergeTranslateStep = Get_CS_MergeTranslateStep(1);
    }

    public static Step<TS_PdfConvertStep> Get_TS_PdfConvertStep()
    {
        var step = new Step<TS_PdfConvertStep>(10, 80, 10);
        step.Link(1, PdfConvertStep);
        return step;
    }

    public static Step<TS_TranslateStep> Get_TS_TranslateStep()
    {
        var step = new Step<TS_TranslateStep>(10, 80, 10);
        step.Link(1, TranslateStep);
        return step;
    }

    public static Step<CS_PdfConvertStep> Get_CS_PdfConvertStep()
    {
        var step = new Step<CS_PdfConvertStep>(85, 5, 5, 5);
        step.Link(0, TS_PdfConvertStep);
        return step;
    }

    public static Step<CS_TranslateStep> Get_CS_TranslateStep()
    {
        var step = new Step<CS_TranslateStep>(85, 5, 5, 5);
        step.Link(0, TS_TranslateStep);
        return step;
    }

    public static Step<TranslateStep> Get_TranslateStep()
    {
        var step = new Step<TranslateStep>(20, 15, 30, 15, 10, 10);
        step.Link(0, ConvertBeforeStep);
        return step;
    }

    /// <summary>
    /// Adds the single shared CS_TranslateStep instance cS_TranslateSteps_Count times rather than
    /// new ones. Links the shared pre-translate and merge-file steps at positions 0 and 2. A count
    /// of zero leaves the translate list empty.
    /// </summary>
    public static Step<CS_MergeTranslateStep> Get_CS_MergeTranslateStep(int cS_TranslateSteps_Count)
    {
        var step = new Step<CS_MergeTranslateStep>(10, 80, 5, 5);

        step.Link(0, CS_PreTranslateStep);


        for (var i = 0; i < cS_TranslateSteps_Count; i++)
        {
            step[Core.Model.CS_MergeTranslateStep.CS_TranslateSteps].Add(CS_TranslateStep);
        }

        step.Link(2, CS_MergeFileStep);

        return step;
    }

    /// <summary>
    /// Adds one entry per split with a null value; splitCount 3 gives keys "0", "1" and "2". Zero
    /// or less adds none.
    /// </summary>
    public static Step<CS_PreTranslateStep> Get_CS_PreTranslateStep(int splitCount)
    {
        var step = new Step<CS_PreTranslateStep>(50, 50);
        for (var i = 0; i < splitCount; i++)
        {
            step[Core.Model.CS_PreTranslateStep.Split].Add(i.ToString(), null);
        }

        return step;
    }

    #region 任务进度扩展方法

    /// <summary>
    /// Sets the chosen split's percent, then sets the Split entry itself to the split list's
    /// combined Percent, and passes that result to func. A null func just returns it.
    /// </summary>
    public static async Task<StepInfo<CS_PreTranslateStep>> SetAsync(this System.Func<StepInfo<CS_PreTranslateStep>, Task> func, Step<CS_PreTranslateStep> step, int index, double percent)
    {
        var split = step[Core.Model.CS_PreTranslateStep.Split];
        split[index].Set(percent);
        var si = split.Set(split.Percent).To<CS_PreTranslateStep>();

        if (func == null) return si;

        await func(si);
        return si;
    }

    public static async Task<StepInfo<CS_MergeTranslateStep>> SetAsync(this System.Func<StepInfo<CS_MergeTranslateStep>, Task> func, Step<CS_MergeTranslateStep> step, int index, StepInfo stepInfo)
    {
        var si = step[Core.Model.CS_MergeTranslateStep.CS_TranslateSteps][index].Set(stepInfo).To<CS_MergeTranslateStep>();

        if (func == null) return si;

        await func(si);
        return si;
    }

    /// <summary>
    /// A null stepInfo selects the overload that takes no StepInfo.
    /// </summary>
    public static async Task<StepInfo<T>> SetAsync<T>(this System.Func<StepInfo<T>, Task> func, T stepEnum, StepInfo stepInfo) where T : System.Enum
    {
        var step = GetStep<T>();

        return stepInfo == null ? await func.SetAsync(step, stepEnum) : await func.SetAsync(step, stepEnum, stepInfo);
    }

    public static async Task<StepInfo<T>> SetAsync<T>(this System.Func<StepInfo<T>, Task> func, T stepEnum, double percent) where T : System.Enum
    {
        var step = GetStep<T>();

        return await func.SetAsync(step, stepEnum, percent);
    }

    public static async Task<StepInfo<T>> SetAsync<T>(this System.Func<StepInfo<T>, Task> func, T stepEnum) where T : System.Enum
    {
        var step = GetStep<T>();

        return await func.SetAsync(step, stepEnum);
    }

    public static StepInfo<T> Set<T>(this T e, double percent) where T : System.Enum => e.Set2(percent).To<T>();
    public static StepInfo Set2<T>(this T e, double percent) where T : System.Enum => GetStep<T>()[e].Set(percent);
    public static StepInfo<T> Set<T>(this T e, StepInfo stepInfo) where T : System.Enum => e.Set2(stepInfo).To<T>();
    public static StepInfo Set2<T>(this T e, StepInfo stepInfo) where T : System.Enum => GetStep<T>()[e].Set(stepInfo);

    /// <summary>
    /// Takes the first public Prog field typed Step&lt;T&gt;. First throws
    /// InvalidOperationException for an enum with no such field, and the reflection runs again on
    /// every call.
    /// </summary>
    private static Step<T> GetStep<T>() where T : System.Enum
    {
        return (Step<T>)typeof(Prog).GetFields().First(i => i.FieldType == typeof(Step<T>)).GetValue(null);
    }

    #endregion
}
