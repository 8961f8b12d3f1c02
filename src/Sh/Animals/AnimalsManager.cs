/*
 * Creates animal objects from their settings by id, both for the location's saved animals and for
 * newly given ones. Every animal created is kept, so the editor toggle reaches all of them. Only a
 * newly given animal raises AnimalAdded; loaded ones are created without it. An id with no
 * settings creates nothing.
 */
using System;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.Animals
{
    /// <summary>
    /// The location's animals: those the location was loaded with and those given by rewards.
    /// </summary>
    public class AnimalsManager
    {
        public event Action<Animal> AnimalAdded;

        private readonly RoomsManager _rooms;
        private readonly List<Animal> _animals = new List<Animal>();

        public AnimalsManager(RoomsManager rooms)
        {
            _rooms = rooms;
        }

        public IEnumerable<Animal> GetAll()
        {
            return _animals;
        }

        public void LoadAnimal(AnimalEntry entry)
        {
            Create(entry.AnimalId);
        }

        public void AddNewAnimal(int animalId)
        {
            Animal animal = Create(animalId);
            // An unknown id gives null here, so no event is raised for it.
            if (animal != null && AnimalAdded != null)
                AnimalAdded(animal);
        }

        public void SetEditorState(bool editorEnabled)
        {
            foreach (Animal animal in _animals)
            {
                animal.SetEditorState(editorEnabled);
            }
        }

        private Animal Create(int animalId)
        {
            Settings.Animal proto = DataHelper.Animals.GetById(animalId);
            // The return comes before any GameObject exists, so an unknown id leaves nothing in
            // the scene or the list.
            if (proto == null)
                return null;

            // Each animal lives on a new bare GameObject; Init then names it after its settings
            // id, so id 7 gives "Animal_7".
            Animal animal = new GameObject().AddComponent<Animal>();
            animal.Init(proto);
            _animals.Add(animal);
            return animal;
        }
    }
}
