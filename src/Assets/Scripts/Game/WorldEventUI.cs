/*
 * Presents a world event as a dialog: its description as the title, its details as the text, and
 * its choices as a list whose affordable entries can be picked. Picking a choice calls ChoiceMade,
 * which rolls any item reward and replaces the text with the response plus a reward summary. Once
 * m_choice is set, OnGUI switches to a response view with a single OK button. ApplyChoice commits
 * cost, reward, fame, karma, items and actions, either at once when the response is empty or when
 * OK is pressed, and the dialog then destroys its own GameObject.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class WorldEventUI : UIDialog
{
    public WorldEventType EventType;
    
    public Rect TitleRect;
    public Rect TextRect;
    public Rect TextReplyRect;
    public Rect OptionsRect;
    public Rect NoOptionsRect;
    
    public string Title;
    public string Text;
    
    public HeaderColumn[] OptionColumns;
    
    private int m_firstItem;
    private int m_selectedItem = -1;
    private List<Item> m_items;
    
    private WorldEventChoice m_choice;
    
    protected List<WorldEventChoice> m_choices;
    
    public Action<WorldEventType, int> OnChoiceMade;
    public Action<WorldEventType, int> OnChoiceApplied;

    protected virtual void Start()
    {
        // This is a copy of the event's choices in the same order, so IndexOf on it gives the
        // index reported through OnChoiceMade and OnChoiceApplied.
        m_choices = new List<WorldEventChoice>(EventType.Choices);
        
        Text = EventType.Details;
        Title = EventType.Description;
    }
    
    protected virtual string Formatter(HeaderColumn header, WorldEventChoice choice)
    {
        string text = choice.Text;

        // Choices with no gold and no crystal cost show just their text.
        if (choice.Cost.Gold != 0 || choice.Cost.Crystal != 0)
        {
            text += " (" + GameUIEx.GetTreasureDescription(choice.Cost, null, 0).Trim() + ")";
        }

        return text;
    }

    protected virtual void ChoiceMade(WorldEventChoice choice)
    {
        if (choice.ItemQuality > 0)
        {
            m_items = new List<Item>();
            
            // Item quality rises with fame. For ItemQuality 3 and FameLv 5, the level is 3 +
            // (int)1.5 = 4, and the second argument is 1.0 + 3 * 0.2 = 1.6.
            Item item = ItemGenerator.GenerateRandomItem(choice.ItemQuality + (int)(Game.FameLv * 0.3),
                                                         1.0f + choice.ItemQuality * 0.2f);
            m_items.Add(item);
        }

        m_choice = choice;
        
        // The shown reward goes through the same difficulty adjustment that ApplyChoice later adds
        // to the resources, and it includes any item rolled above.
        Text = m_choice.Response + "\n\n" + 
                GameUIEx.GetTreasureDescription(Game.Difficulty.AdjustResources(choice.Reward), m_items, 0).Trim();
    }

    protected virtual void ApplyChoice(WorldEventChoice choice)
    {
        Game.World.Resources -= choice.Cost;
        Game.World.Resources += Game.Difficulty.AdjustResources(choice.Reward);
        
        Game.AddFame(choice.Fame);
        
        Game.Karma += choice.Karma;
        
        // m_items is set only when ChoiceMade rolled an item, and that same item is what gets
        // added here.
        if (m_items != null)
        {
            Game.Inventory.AddRange(m_items);
        }

        foreach (WorldEventAction action in choice.Actions)
        {
            action.Apply();
        }
    }

    void OnGUI()
    {
        GameUI.Setup();

        GUI.Box(TitleRect, string.Empty);
        GameUI.Label(TitleRect.x + TitleRect.width * 0.5f, TitleRect.y + 2,
                     Title, TextAlignment.Center);

        if (m_choice == null)
        {
            GUI.TextArea(TextRect, Text);

            GUI.Box(OptionsRect, string.Empty);

            GameUIEx.DrawList(GameUIEx.ListOptions.Default, OptionsRect,
                              OptionColumns, Formatter, null, m_choices, ref m_firstItem, m_selectedItem,
                              null,
                              (item) => 
                              {
                                  m_selectedItem = item;
                              },
                              (choice) => 
                              {
                                  // Choices that cost nothing are always selectable; others need
                                  // the current resources to cover the full cost.
                                  if (choice.Cost.Gold != 0 || choice.Cost.Crystal != 0)
                                  {
                                      return (choice.Cost <= Game.World.Resources);
                                  }
                                  else
                                  {
                                      return true;
                                  }
                              },
                              (choice) =>
                              {
                                  ChoiceMade(choice);

                                  if (OnChoiceMade != null)
                                  {
                                      OnChoiceMade(EventType, m_choices.IndexOf(m_choice));
                                  }

                                  // With no response text there is nothing to show, so the choice
                                  // is applied and the dialog is closed in the same pass.
                                  if (choice.Response == string.Empty)
                                  {
                                      ApplyChoice(m_choice);

                                      if (OnChoiceApplied != null)
                                      {
                                          OnChoiceApplied(EventType, m_choices.IndexOf(m_choice));
                                      }

                                      Destroy(this.gameObject);
                                  }
                              });
        }
        else // Just spit out the response, then have a single
             // OK button to end the interaction.
        {
            GUI.TextArea(TextReplyRect, Text);
            
            GUI.Box(NoOptionsRect, string.Empty);
            
            if (GameUI.Button(NoOptionsRect.x + (OptionsRect.width - GameUI.ButtonWidth) * 0.5f,
                              NoOptionsRect.y + GameUI.ButtonSpacing, GameUI.OkButton))
            {
                // This is the deferred commit for choices that had a response, run once the player
                // acknowledges it.
                ApplyChoice(m_choice);

                if (OnChoiceApplied != null)
                {
                    OnChoiceApplied(EventType, m_choices.IndexOf(m_choice));
                }

                Destroy(this.gameObject);
            }
        }
    }
}
