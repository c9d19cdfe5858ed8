// Stand-in for iTween: MoveTo with the hash keys the scripts pass, run on UnityHost frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween
{
    /// <summary>
    /// Only linear and easeOutBack exist in this stub, while iTween's EaseType has many more
    /// curves.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutBack
    }

    private static readonly List<iTween> moves = new List<iTween>();

    private readonly GameObject target;
    private readonly Hashtable args;
    private readonly bool isLocal;
    private readonly float time;
    private readonly float delay;
    private readonly EaseType ease;
    private Vector3 from;
    private Vector3 to;
    private float passed;
    private bool started;

    static iTween()
    {
        UnityHost.Ticked += Tick;
        UnityHost.Resetting += moves.Clear;
    }

    private iTween(GameObject target, Hashtable args)
    {
        this.target = target;
        this.args = args;
        isLocal = args["islocal"] is bool local && local;
        time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        // The "easetype" value is unboxed directly, so it must be an EaseType: a missing key or a
        // name given as a string throws here, whereas iTween falls back to easeOutExpo and also
        // accepts string names.
        ease = (EaseType)args["easetype"];
    }

    // Moves the object to "position" (or "x", "y", "z") after its own delay; a move that starts stops the moves already running on the object.
    public static void MoveTo(GameObject target, Hashtable args) => moves.Add(new iTween(target, args));

    private Vector3 Position
    {
        get => isLocal ? target.transform.localPosition : target.transform.position;
        set
        {
            if (isLocal)
                target.transform.localPosition = value;
            else
                target.transform.position = value;
        }
    }

    private static void Tick()
    {
        foreach (iTween move in moves.ToArray())
        {
            if (moves.Contains(move) && (move.target == null || move.Step(Time.deltaTime)))
                moves.Remove(move);
        }
    }

    // One frame; true when the move has ended.
    private bool Step(float deltaTime)
    {
        passed += deltaTime;
        if (passed < delay)
            return false;
        if (!started)
        {
            started = true;
            moves.RemoveAll(move => move != this && move.target == target && move.started);
            from = Position;
            to = args["position"] is Vector3 position ? position : from;
            if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
        }
        float ratio = time > 0f ? Math.Min((passed - delay) / time, 1f) : 1f;
        Position = from + (to - from) * Progress(ratio);
        if (ratio < 1f)
            return false;
        Complete();
        return true;
    }

    private float Progress(float ratio)
    {
        var name = ease == EaseType.linear ? "Linear" : ease.ToString().Substring("ease".Length);
        return DG.Tweening.EaseCurves.Evaluate(Enum.Parse<DG.Tweening.Ease>(name), ratio);
    }

    // "oncomplete" is an Action, or the name of a method of the components of "oncompletetarget" (the moved object if none).
    private void Complete()
    {
        object oncomplete = args["oncomplete"];
        if (oncomplete is Action action)
        {
            action();
            return;
        }
        if (oncomplete is not string method)
            return;
        GameObject receiver = args["oncompletetarget"] as GameObject ?? target;
        object param = args["oncompleteparams"];
        foreach (Component component in receiver.GetComponents<Component>())
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                continue;
            info.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { param });
        }
    }
}
