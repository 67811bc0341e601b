/*
 * Owns an ordered list of rules and passes status changes and frame updates to each rule in the
 * order they were added. mainNode must be assigned before addRule, since addRule copies it into
 * each new rule. stop stops and removes every rule and then detaches the manager from its node.
 */
using UnityEngine;

public class RuleManager
{
    public EducationUI.EducationNode mainNode;
    private ExtendList<Rule> _rules;
    public RuleManager()
    {
        _rules = new ExtendList<Rule>();
    }

    public Rule[] rules { get { return _rules.ToArray; } }

    public void addRule(Rule rule)
    {
        // The default name is the rule's runtime class name; for example, a subclass named FooRule
        // is registered as "FooRule".
        addRule(rule, rule.GetType().Name);
        return;
    }

    public void addRule(Rule rule, string name)
    {
        rule.name = name;
        rule.mainNode = mainNode;
        // start runs before Add, so during start the rule is not yet in the list and does not
        // receive updates.
        rule.start();
        _rules.Add(rule);
        return;
    }

    public void updateStatus(GameStatus status)
    {
        foreach (Rule rule in _rules.ToArray)
        {
            rule.updateStatus(status);
        }
    }

    public void update(float dt)
    {
        foreach (Rule rule in _rules.ToArray)
        {
            rule.update(dt);
        }
    }

    public void removeAllRules()
    {
        foreach (Rule rule in _rules.ToArray)
        {
            rule.stop();
        }
        // Every rule is stopped first, so none is still registered for notifications once the list
        // is emptied.
        _rules.Clear();
        return;
    }

    public void stop()
    {
        removeAllRules();
        mainNode = null;
    }

    /// <summary>
    /// Names are not checked for duplicates, so this returns the earliest added match, or null if
    /// there is none.
    /// </summary>
    public Rule getRuleByName(string name)
    {
        foreach(Rule rule in _rules.ToArray)
        {
            if (rule.name == name)
                return rule;
        }
        return null;
    }
}
